/*
 * TSD_DAILY_WORK is the only index member and equals zero.
 */
namespace Shark
{
    public enum GuildPanelTogIndex
    {
        TSD_DAILY_WORK = 0,
    }
}
