namespace UGui
{
    using UnityEngine.UI;

    /// <summary>
    /// A pet's interaction panel: its name, and its mood for the player's own pets.
    /// </summary>
    public class PetInteractivePanel : BaseUiPanel
    {
        public Text TextName;
        public EnumIcon MoodIcon;

        public void ResetPet(PetInBase inPet)
        {
            UIHelper.SetText(TextName, inPet.Character.Info.Name);
            UIHelper.SetActive(MoodIcon, true);
            UIHelper.SetEnum(MoodIcon, (int)inPet.Character.Mood);
        }

        /// <summary>
        /// A pet in a friend's room: its mood is not the player's to see.
        /// </summary>
        public void ResetFriendPet(PetInBase inPet)
        {
            UIHelper.SetText(TextName, inPet.Character.Info.Name);
            UIHelper.SetActive(MoodIcon, false);
        }
    }
}
