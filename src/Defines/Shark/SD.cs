/*
 * Sound ids for skill cancel, UI cancel and UI confirm.
 */
namespace Shark
{
    public enum SD
    {
        eFmod_Skill_cancel = 0,
        eFmod_UI_cancel = 1,
        eFmod_UI_confirm = 2,
    }
}
