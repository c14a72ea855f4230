namespace UGui
{
    using DarkTonic.MasterAudio;

    /// <summary>
    /// The UI's sounds.
    /// </summary>
    public enum eAudioType
    {
        Enter,
        Cancel,
        Select,
        Drag,
        Lottery,
        ChangeScene,
        SetInCat,
        SetInDog,
    }

    /// <summary>
    /// Plays a UI sound: the Master Audio sound group named as the type.
    /// </summary>
    public static class UIAudioHelper
    {
        public static void Play(eAudioType inType)
        {
            MasterAudio.PlaySoundAndForget(inType.ToString());
        }
    }
}
