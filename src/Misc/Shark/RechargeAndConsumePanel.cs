namespace Shark
{
    /// <summary>
    /// The page that the festival window shares among its four top-up and spending activities; the
    /// window picks the activity (PlayerDataPool.RechargeAndConsume, 101 to 104) before showing it.
    /// </summary>
    public class RechargeAndConsumePanel : ComponentBase
    {
    }
}
