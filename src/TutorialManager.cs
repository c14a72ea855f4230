using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorials.
/// </summary>
public enum E_TutorialFlag
{
    MainPart2,
    Interactive,
    Gacha,
}

/// <summary>
/// The tutorials: which the player has finished (the save's flags), and the one started.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public E_TutorialFlag? Running { get; private set; }

    public bool IsTutorialFinished(E_TutorialFlag inFlag)
    {
        return ManagerSave.Flags.TutorialFlags.Contains(inFlag);
    }

    public void StartTutorial(E_TutorialFlag inFlag)
    {
        if (!IsTutorialFinished(inFlag))
            Running = inFlag;
    }

    /// <summary>Records the tutorial finished in the save's flags, as the server does.</summary>
    public void FinishTutorial(E_TutorialFlag inFlag)
    {
        if (!IsTutorialFinished(inFlag))
            ManagerSave.Flags.TutorialFlags.Add(inFlag);
        if (Running == inFlag)
            Running = null;
    }
}
