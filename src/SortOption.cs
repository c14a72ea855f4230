/// <summary>
/// What Util.SortHelper sorts by: field or property names, the first deciding first.
/// </summary>
public class SortOption
{
    public string[] FieldNames;
}
