/*
 * Parses a reward JSON into RewardData and applies each gift to the static Player save by its
 * kind. It then sends one analytics event through GoogleAnalyticsSingleton and returns the parsed
 * reward, so the caller can show it.
 */
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class Player
    {
        /// <summary>
        /// Adds a server reward's gifts to the save and logs it.
        /// </summary>
        public static RewardData UpdateReward(JSONObject inReward, LogParam inLog)
        {
            RewardData reward = Util.JsonHelper.JSONObjectToObject<RewardData>(inReward);
            foreach (RewardGift gift in reward.gifts)
            {
                // Gift kinds with no case here change nothing.
                switch (gift.kind)
                {
                    case E_OwnerKind.Coin:
                        PlayerCoin += gift.count;
                        break;
                    case E_OwnerKind.Crystal:
                        PlayerCrystal += gift.count;
                        break;
                    case E_OwnerKind.FriendCoin:
                        FriendCoin += gift.count;
                        break;
                    case E_OwnerKind.Item:
                        // Items stack. An owned item gets the count added. A missing one is
                        // created at zero and then raised, so a gift of 3 of an unowned item gives
                        // OwnerCount 3.
                        unitItem item = FindItem(gift.id);
                        if (item == null)
                        {
                            item = new unitItem { DataID = gift.id };
                            Items.Add(item);
                        }
                        item.OwnerCount += gift.count;
                        break;
                    case E_OwnerKind.Character:
                        // Characters don't stack: a gift of an owned character adds nothing, and
                        // its count is never read.
                        if (FindCharacter(gift.id) == null)
                        {
                            unitCharacter character = new unitCharacter();
                            character.SetData(gift.id);
                            Characters.Add(character);
                        }
                        break;
                }
            }
            // One event is logged per reward, even one with no gifts.
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent(inLog.Event, inLog.Action, inLog.Label, inLog.Value);
            return reward;
        }
    }
}
