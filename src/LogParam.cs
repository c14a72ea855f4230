/// <summary>
/// How a change of the save is logged to analytics.
/// </summary>
public class LogParam
{
    public string Event;
    public string Action;
    public string Label;
    public int Value;
}
