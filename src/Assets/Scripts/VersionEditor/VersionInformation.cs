/// <summary>
/// 버전 정보 관련 클래스.
/// 
/// </summary>

namespace Assets.Scripts.VersionEditor
{
    public static class VersionInformation
    {
        public const int Major = 1;
        public const int Minor = 0;
        public const int Revision = 6;
        public const string Build = "9594";

        public const string Title = "CatAndDogFurryHeroes";
        public const string Company = "Obrivel";

        /// <summary>
        /// Hides object.ToString with a static method that joins the four parts with dots, giving
        /// "1.0.6.9594" from the constants above.
        /// </summary>
        public static new string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Revision,Build);
        }
    }
}
