/// <summary>
/// Scene ids; EQianFaMoKu is the only entry, valued 0.
/// </summary>
public enum ESceneId
{
    EQianFaMoKu = 0,
}
