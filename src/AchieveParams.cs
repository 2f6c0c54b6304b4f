/*
 * Plain data holder pairing an achievement id with an owner name and an achieved time value.
 */
using Shark;

public class AchieveParams
{
    public AchieveParams()
    {
        Id = 0;
        OwnerName = "";
        AchvedTime = 0;
    }

    public int Id
    {
        set;
        get;
    }

    public string OwnerName
    {
        set;
        get;
    }

    public long AchvedTime
    {
        set;
        get;
    }
}
