using System.Collections.Generic;
using UGui;
using UnityEngine;

/// <summary>
/// The pets in a room, made from PrefabPet under this object: one a character of a team, and a visiting friend's.
/// </summary>
public class TeamMembers : MonoBehaviour
{
    public PetInBase PrefabPet;

    /// <summary>
    /// The pets' sorting order; their labels sort one above.
    /// </summary>
    public int SortOrderStart { get; set; }

    private readonly List<PetInBase> _members = new List<PetInBase>();
    private PetInBase _friendMember;

    /// <summary>
    /// One pet a character id (0 is an empty slot): the player's character, or the table's (always in a friend's room). The pets already there
    /// stay where they are; with inDirectRefresh all are made anew.
    /// </summary>
    public void SetTeamMembers(List<int> inTeam, bool inDirectRefresh)
    {
        if (inDirectRefresh)
        {
            foreach (PetInBase pet in _members)
                Destroy(pet.gameObject);
            _members.Clear();
        }

        int count = 0;
        foreach (int id in inTeam)
        {
            if (id == 0)
                continue;
            unitCharacter character = GetComponentInParent<FriendPetRoomPanel>() == null ? ManagerSave.Player.FindCharacter(id) : null;
            if (character == null)
            {
                character = new unitCharacter();
                character.SetData(id);
            }
            if (count == _members.Count)
                _members.Add(Instantiate(PrefabPet, transform));
            SetPet(_members[count], character, string.Empty, PetInBase.FriendFlag.NotFriend);
            count++;
        }
        for (int i = _members.Count - 1; i >= count; i--)
        {
            Destroy(_members[i].gameObject);
            _members.RemoveAt(i);
        }
    }

    public void AddFriendMember(int inLeaderId, string inFriendName, bool inHasReward)
    {
        if (_friendMember == null)
            _friendMember = Instantiate(PrefabPet, transform);
        unitCharacter character = new unitCharacter();
        character.SetData(inLeaderId);
        SetPet(_friendMember, character, inFriendName, inHasReward ? PetInBase.FriendFlag.Reward : PetInBase.FriendFlag.NoReward);
    }

    private void SetPet(PetInBase inPet, unitCharacter inCharacter, string inFriendName, PetInBase.FriendFlag inFlag)
    {
        inPet.name = (inFlag == PetInBase.FriendFlag.NotFriend ? "Pet_" : "FriendPet_") + inCharacter.DataID;
        if (inPet.Character == null || inPet.Character.DataID != inCharacter.DataID)
            inPet.Animation.Init(Resources.Load<SkeletonDataAsset>(ManagerInfo.SDataPath + inCharacter.Info.BattleMold.sData),
                inCharacter.Info.BattleMold.sName, ManagerInfo.Animation(E_Anim.Idle), true);

        PetWanderScript wander = inPet.Wander;
        Vector3 position = new Vector3(Random.Range(wander.WanderRangeX_Min, wander.WanderRangeX_Max), Random.Range(wander.WanderRangeY_Min, wander.WanderRangeY_Max), 0);
        inPet.Inital(position, inCharacter, inFriendName, inFlag);

        inPet.MeshRenderer.sortingOrder = SortOrderStart;
        inPet.Resort();
    }
}
