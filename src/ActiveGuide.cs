using Shark;

/// <summary>
/// 活动引导系统表数据
/// </summary>
public class ActiveGuide
{

    /// <summary>
    /// Needs GuideBase to be set; a null GuideBase throws here.
    /// </summary>
    public int GuideId { get { return GuideBase.Id; } }
    /// <summary>
    /// 引导状态
    /// </summary>
    public GuideState State { get; set; }

    /// <summary>
    /// 表数据->GuideBase
    /// </summary>
    public Tab_GuideBase GuideBase { get; set; }

    /// <summary>
    /// 表数据->GuideType
    /// </summary>
    public Tab_GuideType GuideType { get; set; }

    public int MissionId { get; set; }
    /// <summary>
    /// 引导状态枚举
    /// </summary>
    public enum GuideState
    {
        /// <summary>
        /// 无效
        /// </summary>
        State_Inviald = 0,

        /// <summary>
        /// 活动中
        /// </summary>
        State_Active = 1,

        /// <summary>
        /// 活动完成
        /// </summary>
        State_Completed = 2,
        State_WaitLoad = 3,
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="vGuideType">活动类型</param>
    /// <param name="vGuideBase">引导数据</param>
    public ActiveGuide(Tab_GuideType vGuideType, Tab_GuideBase vGuideBase)
    {
        // Every guide starts invalid; callers move it to active or completed.
        State = GuideState.State_Inviald;
        GuideBase = vGuideBase;
        GuideType = vGuideType;
        // -1 marks "no linked mission", so code using the mission field can tell it apart from a
        // real id.
        MissionId = -1; //默认没有相关任务, 以免使用相关任务字段引导时出错.
    }

    public ActiveGuide(Tab_GuideType vGuideType, Tab_GuideBase vGuideBase, int nMissionId)
    {
        State = GuideState.State_Inviald;
        GuideBase = vGuideBase;
        GuideType = vGuideType;
        // Mission id is stored as given with no range check, so -1 here is the same as the
        // two-argument constructor.
        MissionId = nMissionId;
    }
}
