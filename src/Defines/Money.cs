/// <summary>
/// Holds ECoinType, whose only member, ECT_UnbindDiamond, is 1 rather than 0.
/// </summary>
public static class Money
{
    public enum ECoinType
    {
        ECT_UnbindDiamond = 1,
    }
}
