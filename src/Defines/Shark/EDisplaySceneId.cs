/*
 * Declares one display scene id, Edmr_VillageInKarma, at value 0.
 */
namespace Shark
{
    public enum EDisplaySceneId
    {
        Edmr_VillageInKarma = 0,
    }
}
