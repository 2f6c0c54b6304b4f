/// <summary>
/// 陷阱初始化数据
/// </summary>
public class Obj_Trap_Init_Data
{
    /// <summary>
    /// 坐标
    /// </summary>
    public float m_fX;
    public float m_fY;
    public float m_fZ;

    /// <summary>
    /// 方向
    /// </summary>
    public float m_fDir;

    /// <summary>
    /// 模型ID
    /// </summary>
    public int ModelId { get; set; }

    /// <summary>
    /// 特效ID
    /// </summary>
    public int EffectId { get; set; }

    /// <summary>
    /// 服务器ID
    /// </summary>
    public int m_ServerID;

    /// <summary>
    /// 所属者的ObjID（用于陷阱技能中）
    /// </summary>
    public int m_OwnerObjId;

    /// <summary>
    /// 所属者的GUID
    /// </summary>
    public long m_OwerGuid;

    /// <summary>
    /// 清空服务器ID数据
    /// </summary>
    public void CleanUp()
    {
        // Reset to the origin and a zero direction.
        m_fX = 0;
        m_fY = 0;
        m_fZ = 0;
        m_fDir = 0;

        // -1 marks every id, and the owner GUID, as unset. A new trap must assign them before they
        // are read.
        m_ServerID = -1;
        m_OwnerObjId = -1;
        ModelId = -1;
        EffectId = -1;
        m_OwerGuid = -1;
    }
}
