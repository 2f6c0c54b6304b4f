/*
 * Declares one deal item state, Ready, which is also the default 0.
 */
namespace Shark
{
    public enum DealItemState
    {
        Ready = 0,
    }
}
