public partial class ActivityItem
{
    /// <summary>
    /// The list an activity is shown in, as InitItem takes it.
    /// </summary>
    public enum EType
    {
        eType_CanJion = 0,
        eType_Permanent = 1,
        eType_NoOpen = 2,
        eType_Done = 3,
        eType_ShowNoOpen = 4,
    }
}
