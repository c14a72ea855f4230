/// <summary>
/// Picks one of three tutorial layouts; Left is first, so it is zero and the default.
/// </summary>
public enum ETutorialAlign
{
    Left,
    Right,
    Slider,
}
