/*
 * Lists two function ids: SwithLine 0 and FunctionBenyuanEquip 1.
 */
namespace Shark
{
    public enum EFunction
    {
        SwithLine = 0,
        FunctionBenyuanEquip = 1,
    }
}
