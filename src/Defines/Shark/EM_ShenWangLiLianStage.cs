/*
 * Holds three stage constants: UNCOMPLETED 0, COMPLETED 1 and ALREADYREWARDS 2.
 */
namespace Shark
{
    public static class EM_ShenWangLiLianStage
    {
        public const int UNCOMPLETED = 0;
        public const int COMPLETED = 1;
        public const int ALREADYREWARDS = 2;
    }
}
