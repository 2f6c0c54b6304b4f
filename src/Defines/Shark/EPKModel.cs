/*
 * PK_MODEL_STATE is the only member and holds zero.
 */
namespace Shark
{
    public enum EPKModel
    {
        PK_MODEL_STATE = 0,
    }
}
