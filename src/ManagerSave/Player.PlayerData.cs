using System.Collections.Generic;
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class Player
    {
        public static int PlayerCoin { get; set; }
        public static int PlayerCrystal { get; set; }
        public static int FriendCoin { get; set; }

        /// <summary>
        /// The supply reloads the player has left.
        /// </summary>
        public static int GetSupplyCount { get; set; }

        public static List<unitTicket> Tickets = new List<unitTicket>();
        public static List<unitCharacter> Characters = new List<unitCharacter>();
        public static TeamsData PvpTeams = new TeamsData();

        /// <summary>
        /// null when the player holds none.
        /// </summary>
        public static unitTicket FindTicket(int inDataID)
        {
            return Tickets.Find(x => x.Data.ID == inDataID);
        }

        /// <summary>
        /// null when the player has none.
        /// </summary>
        public static unitCharacter FindCharacter(int inDataID)
        {
            return Characters.Find(x => x.DataID == inDataID);
        }
    }
}
