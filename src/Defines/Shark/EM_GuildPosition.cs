/*
 * Declares one guild position, GP_ELDER, with value 0.
 */
namespace Shark
{
    public enum EM_GuildPosition
    {
        GP_ELDER = 0,
    }
}
