/// <summary>
/// Memory card states: CARDSTATE_NOTUP is 0 and CARDSTATE_UP is 1.
/// </summary>
public enum EMemoryCardStateType
{
    CARDSTATE_NOTUP = 0,
    CARDSTATE_UP = 1,
}
