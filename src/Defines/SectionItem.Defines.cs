public partial class SectionItem
{
    /// <summary>
    /// What an NPC dialog option leads to.
    /// </summary>
    public enum Type
    {
        SectionItem_Mission = 0,
        SectionItem_Custom = 1,
        SectionItem_Script = 2,
    }
}
