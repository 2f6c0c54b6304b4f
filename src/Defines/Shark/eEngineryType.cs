/*
 * Enginery types; Artifact is 1, so 0 has no name.
 */
namespace Shark
{
    public enum eEngineryType
    {
        Artifact = 1,
    }
}
