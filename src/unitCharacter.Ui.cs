public partial class unitCharacter
{
    public bool IsEquiped
    {
        get { return Equip != null && Equip.DataID > 0; }
    }
}
