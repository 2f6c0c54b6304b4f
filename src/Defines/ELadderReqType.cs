/// <summary>
/// Ladder request types; ReqTop10 carries the explicit value 10, not 0.
/// </summary>
public enum ELadderReqType
{
    ReqTop10 = 10,
}
