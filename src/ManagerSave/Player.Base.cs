using System.Collections.Generic;
using UGui;
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class Player
    {
        /// <summary>
        /// The team living in the base.
        /// </summary>
        public static TeamsData PlayerTeams = new TeamsData();

        /// <summary>
        /// The toys placed in the base.
        /// </summary>
        public static List<ToyPlaceData> Toys = new List<ToyPlaceData>();

        public static BuffsData Buffs = new BuffsData();

        public static unitInteractiveData InteractiveData = new unitInteractiveData();

        public static List<GeneralFriendInfo.FriendInfoData> Friends = new List<GeneralFriendInfo.FriendInfoData>();

        /// <summary>
        /// null when the id is no friend's.
        /// </summary>
        public static GeneralFriendInfo.FriendInfoData GetFriend(string inId)
        {
            return Friends.Find(x => x.ID == inId);
        }
    }
}
