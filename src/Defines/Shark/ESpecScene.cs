/*
 * MarryScene is the only special scene member, with value zero.
 */
namespace Shark
{
    public enum ESpecScene
    {
        MarryScene = 0,
    }
}
