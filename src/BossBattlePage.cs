/*
 * Holds two stage UI references and offers a Refresh that does nothing.
 */
using UnityEngine;

public class BossBattlePage: MonoBehaviour
{
    public MainBattleStageUI MBStageUi;
    public MainBattleStageUI MBChapterUi;

    public void Refresh()
    {
    }
}
