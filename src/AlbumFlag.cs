/// <summary>
/// Pairs an album kind with a numeric data ID as one value.
/// </summary>
public struct AlbumFlag
{
    public eAlbumType Kind;

    public int DataID;
}
