/*
 * Guild Xiuwei permissions: AddStuff and DelStuff, numbered 0 and 1.
 */
namespace Shark
{
    public enum enGuildXiuweiAuthority
    {
        AddStuff = 0,
        DelStuff = 1,
    }
}
