/*
 * Declares one branch mission id, DigUpVilgYingHan, with value 0.
 */
namespace Shark
{
    public enum EBranchMissionId
    {
        DigUpVilgYingHan = 0,
    }
}
