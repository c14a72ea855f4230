using System;
using System.Collections.Generic;

/// <summary>
/// An album-team table row (Resources/Tables/AlbumTeam): the characters of the team and the prizes for owning
/// them all. Its texts are the shared strings AlbumTeam_{ID}_Title and AlbumTeam_{ID}_Description.
/// </summary>
[Serializable]
public class baseAlbumTeam
{
    public int ID;
    public List<int> TeamList = new List<int>();
    public List<baseAlbumPrize> PrizeList = new List<baseAlbumPrize>();

    public string Title { get { return LocalizeManager.Instance.GetMessage(string.Format("AlbumTeam_{0}_Title", ID)); } }
    public string Description { get { return LocalizeManager.Instance.GetMessage(string.Format("AlbumTeam_{0}_Description", ID)); } }
}

[Serializable]
public class baseAlbumPrize
{
    public E_OwnerKind eKind;
    public int ID;
    public int Count;
}
