using UGui;
using UnityEngine;

/// <summary>
/// The kinds of battle.
/// </summary>
public enum eBattleType
{
    Main,
    Activity,
    Pvp,
}

namespace ZalviMex
{
    /// <summary>
    /// The battle scene's mode: the kind of battle, its clock, its score keeper and its view.
    /// </summary>
    public class GameBattleMode : MonoBehaviour
    {
        public eBattleType BattleType;
        public BattleViewSystem ViewSystem;

        private BattleScoreKeeper ScoreKeeper = new BattleScoreKeeper();

        public BattleViewSystem GetViewSysmte => ViewSystem;
        public BattleScoreKeeper GetScoreKeeper => ScoreKeeper;

        /// <summary>
        /// True once the player has left the battle.
        /// </summary>
        public bool IsRetreat { get; private set; }

        /// <summary>
        /// The battle's clock: 0 stops it, 1 runs it. The flags belong to the battle's speed button, which is not
        /// here.
        /// </summary>
        public void SetTimeScale(float inScale, bool inSpeedUp, bool inForce)
        {
            Time.timeScale = inScale;
        }

        /// <summary>
        /// Leaves the battle lost: the pause panel closes, which runs the clock again.
        /// </summary>
        public void Retreat()
        {
            IsRetreat = true;
            BattlePausePanel panel = CanvasControl.Instance.FindPanel<BattlePausePanel>();
            if (panel != null)
                panel.ClosePanel();
        }
    }

    /// <summary>
    /// The stars the battle has earned so far, one a star condition.
    /// </summary>
    public class BattleScoreKeeper
    {
        public bool[] BattleStar = new bool[3];

        public bool[] GetBattleStar()
        {
            return BattleStar;
        }
    }

    /// <summary>
    /// The battle's view: its pause button opens the pause panel, and the panel's close calls it again to go on.
    /// </summary>
    public class BattleViewSystem : MonoBehaviour
    {
        public GameBattleMode Mode;

        public bool IsPause { get; private set; }

        public void OnSettingPauseClick()
        {
            IsPause = !IsPause;
            if (IsPause)
                CanvasControl.Instance.ShowPanel<BattlePausePanel>(BattlePausePanel.Name, x => x.Refresh(Mode.Retreat));
        }
    }
}
