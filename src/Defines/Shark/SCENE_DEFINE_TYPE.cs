/*
 * Scene define types; only SDT_SHILIANDUIHUAN, value 0, is defined.
 */
namespace Shark
{
    public enum SCENE_DEFINE_TYPE
    {
        SDT_SHILIANDUIHUAN = 0,
    }
}
