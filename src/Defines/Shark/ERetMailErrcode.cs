/*
 * Four mail codes where Success is 3, so zero is MailNotFoundErr.
 */
namespace Shark
{
    public enum ERetMailErrcode
    {
        MailNotFoundErr = 0,
        AttachmentNotFoundErr = 1,
        PartAttachmentReceivedSuceess = 2,
        Success = 3,
    }
}
