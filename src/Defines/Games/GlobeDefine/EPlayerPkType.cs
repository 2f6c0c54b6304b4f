/*
 * Player PK types; Peace is the only entry, valued 0.
 */
namespace Games.GlobeDefine
{
    public enum EPlayerPkType
    {
        Peace = 0,
    }
}
