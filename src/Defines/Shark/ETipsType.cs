/*
 * Three tip kinds: SystemMsg is 0, ZhuQueMsg is 1 and Bomb is 2.
 */
namespace Shark
{
    public enum ETipsType
    {
        SystemMsg = 0,
        ZhuQueMsg = 1,
        Bomb = 2,
    }
}
