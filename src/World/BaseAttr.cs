/*
 * Plain holder of a character's attributes with public setters. The constructor marks RoleBaseID,
 * WingId, TitleId, ActicityAvatarId and Force as unset with -1, sets strings to empty and sets
 * numbers to 0.
 */
using Shark;

/// <summary>
/// A character's base attributes as the server sends them (create messages, broadcast attribute
/// changes); the main player's copy lives in PlayerData.MainPlayerBaseAttr.
/// </summary>
public class BaseAttr
{
    public int RoleBaseID { get; set; }
    public string RoleName { get; set; }
    public int Level { get; set; }
    public eBigLevel BigLevel { get; set; }
    public eSmallLevel SmallLevel { get; set; }
    public int WingId { get; set; }
    public int TitleId { get; set; }
    public int PkValue { get; set; }
    public string HeadPic { get; set; }
    public float MoveSpeed { get; set; }
    public bool Die { get; set; }
    public int Force { get; set; }
    public int ChangeJobLevel { get; set; }
    public int ActicityAvatarId { get; set; }
    public string ServerName { get; set; }
    public bool IsInOtherWorld { get; set; }
    public long CurHp { get; set; }
    public long OldHp { get; set; }
    public long HpMax { get; set; }

    /// <summary>
    /// BigLevel and SmallLevel are not assigned here, so they keep their enum type's default, the
    /// value 0.
    /// </summary>
    public BaseAttr()
    {
        RoleBaseID = -1;
        RoleName = string.Empty;
        Level = 0;
        WingId = -1;
        TitleId = -1;
        PkValue = 0;
        HeadPic = string.Empty;
        MoveSpeed = 0;
        Die = false;
        Force = -1;
        ChangeJobLevel = 0;
        ActicityAvatarId = -1;
        ServerName = string.Empty;
        IsInOtherWorld = false;
        CurHp = 0;
        OldHp = 0;
        HpMax = 0;
    }
}
