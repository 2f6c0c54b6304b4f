/*
 * NPC title types; only eNT_Label, value 0, is defined.
 */
namespace Shark
{
    public enum eNpcTitleType
    {
        eNT_Label = 0,
    }
}
