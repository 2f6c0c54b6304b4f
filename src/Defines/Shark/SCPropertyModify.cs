/*
 * LackFunction result codes nested under SCPropertyModify; 0 means success and the others give
 * reasons.
 */
namespace Shark
{
    public static class SCPropertyModify
    {
        public enum LackFunction
        {
            Success = 0,
            ProtectTime = 1,
            DuplicateApply = 2,
            IsGuildMember = 3,
        }
    }
}
