namespace ZalviMex
{
    using System.Collections.Generic;
    using ManagerSave;
    using UGui;

    /// <summary>
    /// The album's rules: what is unlocked, what shows first, which teams have a prize to claim.
    /// </summary>
    public static class AlbumHelper
    {
        /// <summary>
        /// Every member of the team owned (at least one member), and its prize not claimed yet.
        /// </summary>
        public static bool IsCompleteAndMayGetPrize(baseAlbumTeam inTeam)
        {
            return inTeam.TeamList.Count > 0 && inTeam.TeamList.TrueForAll(Player.CheckCharacter)
                && !Flags.HasAlbumFlag(eAlbumType.Combo, inTeam.ID);
        }

        /// <summary>
        /// An enemy shows in the album once the player has reached its unlock event.
        /// </summary>
        public static bool IsEnemyUnlock(int inUnlockEventFlag)
        {
            return Flags.ChcekEvent(inUnlockEventFlag);
        }

        /// <summary>
        /// The first unlocked enemy among the icons; 0 when none is.
        /// </summary>
        public static int GetEnemyCharacter(List<AlbumComboIcon> inIcons)
        {
            AlbumComboIcon icon = inIcons.Find(x => x.IsExist);
            return icon == null ? 0 : icon.CharID;
        }

        /// <summary>
        /// The first album pet the player owns; 0 when none.
        /// </summary>
        public static int GetPetCharacter()
        {
            return AlbumPetTableData.GetIdList().Find(Player.CheckCharacter);
        }
    }
}
