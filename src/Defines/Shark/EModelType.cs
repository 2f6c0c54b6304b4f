/*
 * CopyScene is the lone member at 15, and zero has no name.
 */
namespace Shark
{
    public enum EModelType
    {
        CopyScene = 15,
    }
}
