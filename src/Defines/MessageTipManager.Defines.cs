public partial class MessageTipManager
{
    /// <summary>
    /// Tip types nested in MessageTipManager; EquipTip, at 0, is the only one.
    /// </summary>
    public enum TipType
    {
        EquipTip = 0,
    }
}
