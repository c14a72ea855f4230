namespace UGui
{
    using System;
    using UnityEngine.UI;
    using ZalviMex.NetworkData;

    /// <summary>
    /// Shows a reward, one line a gift; the callback runs when it is closed.
    /// </summary>
    public class RewardPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/RewardPanel";

        public Text TextReward;

        private Action _onClose;

        public void Refresh(RewardData inReward, Action inCallback = null)
        {
            UIHelper.SetText(TextReward, string.Join("\n", inReward.ToRewardStrings()));
            _onClose = inCallback;
        }

        public override void AfterClose()
        {
            if (_onClose != null)
                _onClose();
        }
    }
}
