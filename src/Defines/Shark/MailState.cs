/*
 * Mail state values; only UnPackedAndReaded, value 0, is defined.
 */
namespace Shark
{
    public enum MailState
    {
        UnPackedAndReaded = 0,
    }
}
