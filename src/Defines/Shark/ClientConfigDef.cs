/*
 * Declares one client-config key, GetItem, with value 0.
 */
namespace Shark
{
    public enum ClientConfigDef
    {
        GetItem = 0,
    }
}
