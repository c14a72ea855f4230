namespace UGui
{
    using UnityEngine;

    /// <summary>
    /// A friend of the player's.
    /// </summary>
    public class GeneralFriendInfo : MonoBehaviour
    {
        /// <summary>
        /// The friend's record: IsShiny is 1 once the bonus of the friend's room has been claimed.
        /// </summary>
        public class FriendInfoData
        {
            public string ID;
            public int IsShiny;
        }
    }
}
