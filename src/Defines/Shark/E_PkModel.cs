namespace Shark
{
    /// <summary>
    /// The PK modes the mode window sends: the ids the main screen's PK label pairs with their
    /// names (PvpModelUILogic.m_PkModelId).
    /// </summary>
    public enum E_PkModel
    {
        Peace = 0,
        Force = 4,
        All = 5,
    }
}
