using System.Collections.Generic;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using ZalviMex.NetworkData;

/// <summary>
/// The pages of a character panel, in page-button order.
/// </summary>
public enum ECharacterInfoPage
{
    Character,
    TeamUp,
    Fragment,
}

/// <summary>
/// The player's characters, one icon each.
/// </summary>
public class CharacterPage : MonoBehaviour
{
    public GeneralIcon CharacterIconPrefab;
    public List<GeneralIcon> CharacterIcons;

    public void Refresh(Canvas inPanelCanvas)
    {
        CharacterIcons = gameObject.GetComponentsInChildren<GeneralIcon>(CharacterIconPrefab, ManagerSave.Player.Characters.Count);
        for (int i = 0; i < CharacterIcons.Count; i++)
            CharacterIcons[i].Refresh(new OwnerKindData { Kind = E_OwnerKind.Character, Id = ManagerSave.Player.Characters[i].DataID });
    }

    /// <summary>
    /// Puts the clicked character into the PvP team's focused slot; the first slot's member leads.
    /// </summary>
    public void OnIconClick(GeneralIcon inIcon)
    {
        PvpTeamPanel panel = GetComponentInParent<PvpTeamPanel>();
        int slot = panel.BattleTeamPage.Slots.FindIndex(x => x.Focus);
        if (slot < 0)
            return;
        BattleTeamData team = panel.TempTeam.CurrentTeam;
        team.members[slot] = inIcon.Data.Id;
        team.LeaderId = team.members[0];
    }
}

/// <summary>
/// A team's slots (the members, the leader first), one of them in focus.
/// </summary>
public class BattleTeamPage : MonoBehaviour
{
    public List<GeneralIcon> Slots;

    public void Refresh(TeamsData inTeams, Canvas inPanelCanvas)
    {
        List<int> members = inTeams.CurrentTeam.members;
        for (int i = 0; i < Slots.Count; i++)
            Slots[i].Refresh(i < members.Count && members[i] != 0 ? new OwnerKindData { Kind = E_OwnerKind.Character, Id = members[i] } : null);
        SetFocusSlot(members.IndexOf(inTeams.CurrentTeam.LeaderId));
    }

    public void SetFocusSlot(int inIndex)
    {
        for (int i = 0; i < Slots.Count; i++)
            Slots[i].Focus = i == inIndex;
    }
}

/// <summary>
/// The character fragments: whether one can be used now.
/// </summary>
public class CharacterFragmentPage : MonoBehaviour
{
    public Text TextHint;

    public void Refresh()
    {
        UIHelper.SetText(TextHint, LocalizeManager.Instance.GetMessage(ManagerSave.Player.CharacterFragmentUseable ? "CharacterFragmentPage_Useable" : "CharacterFragmentPage_None"));
    }
}
