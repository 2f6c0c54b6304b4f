/*
 * Its single member, EMissionID_Getneiji, equals zero, the enum default.
 */
namespace Shark
{
    public enum EMissionID
    {
        EMissionID_Getneiji = 0,
    }
}
