namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Shows how much the player has of a currency: its icon and the amount.
    /// </summary>
    public class PlayerHaveUI : MonoBehaviour
    {
        /// <summary>
        /// The kind shown; made from a cost kind, it keeps that too.
        /// </summary>
        public class OwnerKindParam
        {
            public E_OwnerKind Kind;
            public E_CostKind OriginCostKind;

            public OwnerKindParam() { }

            public OwnerKindParam(E_CostKind inCostKind)
            {
                OriginCostKind = inCostKind;
                Kind = ManagerInfo.CostKindToOwnerKind(inCostKind);
            }
        }

        public EnumIcon IconKind;
        public Text TextCount;

        public void Refresh(OwnerKindParam inParam)
        {
            UIHelper.SetEnum(IconKind, (int)inParam.Kind);
            UIHelper.SetText(TextCount, string.Format("{0:N0}", GetCount(inParam.Kind)));
        }

        public static int GetCount(E_OwnerKind inKind)
        {
            switch (inKind)
            {
                case E_OwnerKind.Crystal:
                    return ManagerSave.Player.PlayerCrystal;
                case E_OwnerKind.Coin:
                    return ManagerSave.Player.PlayerCoin;
                case E_OwnerKind.FriendCoin:
                    return ManagerSave.Player.FriendCoin;
            }
            return 0;
        }
    }
}
