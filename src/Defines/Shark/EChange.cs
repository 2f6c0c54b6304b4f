namespace Shark
{
    /// <summary>
    /// Declares one change kind, ShenShouEquip, valued 0.
    /// </summary>
    public enum EChange
    {
        ShenShouEquip = 0,
    }
}
