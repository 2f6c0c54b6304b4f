public partial class ColorManager
{
    /// <summary>
    /// Indices into UITextColor.
    /// </summary>
    public enum EColor
    {
        Text_System_NPC = 0,
    }
}
