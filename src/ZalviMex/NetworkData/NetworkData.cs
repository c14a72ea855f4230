using System;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// A material in a server answer. CountDiff is the client's own note of the change.
    /// </summary>
    [Serializable]
    public class MaterialData
    {
        public int material_id;
        public string material_uuid;
        public int material_count;
        [NonSerialized]
        public int CountDiff;
    }

    /// <summary>
    /// A request's error: Code 0 is none.
    /// </summary>
    public class NetworkError
    {
        public int Code;

        public bool IsError
        {
            get { return Code != 0; }
        }
    }

    /// <summary>
    /// The answer to a ticket purchase: the ticket as the player now holds it, and the player's currencies.
    /// </summary>
    [Serializable]
    public class ResponseBuyTicket
    {
        public int ticket_id;
        public int ticket_count;
        public int buy_count;
        public int coin;
        public int crystal;
        public int friend_coin;
    }
}
