using System;
using System.Collections.Generic;

/// <summary>
/// The pets of the album, in display order.
/// </summary>
public static class AlbumPetTableData
{
    public static List<int> IdList = new List<int>();

    /// <summary>
    /// A copy: the pages clear the list they keep.
    /// </summary>
    public static List<int> GetIdList() { return new List<int>(IdList); }
}

/// <summary>
/// The enemies of the album, in display order.
/// </summary>
public static class AlbumEnemyTableData
{
    public static List<int> IdList = new List<int>();

    /// <summary>
    /// A copy: the pages clear the list they keep.
    /// </summary>
    public static List<int> GetIdList() { return new List<int>(IdList); }
}

/// <summary>
/// A chapter of the story album: its events, in order.
/// </summary>
[Serializable]
public class AlbumStoryTableData
{
    public static Table DataSource = new Table();

    public List<int> EventList = new List<int>();

    [Serializable]
    public class Table
    {
        public List<AlbumStoryTableData> Datas = new List<AlbumStoryTableData>();
    }
}
