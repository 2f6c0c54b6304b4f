/*
 * Four activity ids numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EOperationActivityId
    {
        OnLineTimeGiftStart = 0,
        RecoverTrain = 1,
        QinJiaoTuCheng = 2,
        DinnerHunt = 3,
    }
}
