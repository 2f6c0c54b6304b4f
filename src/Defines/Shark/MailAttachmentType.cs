/*
 * Kinds of mail attachment: two currencies, experience, or package and equipment items.
 */
namespace Shark
{
    public enum MailAttachmentType
    {
        YuanBao = 0,
        BindMoney = 1,
        Exp = 2,
        ComPackageItem = 3,
        EquipPackageItem = 4,
    }
}
