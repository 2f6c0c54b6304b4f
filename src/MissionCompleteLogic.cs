/*
 * Shows the mission-complete popup for one second, then closes it. If the mission starts a
 * chapter, it clears the UI and opens the chapter screen. That screen's load callback fires
 * LoadMission.
 */
using UnityEngine;
using System.Collections;
using Shark;
using Games.LogicObj;
using Games.Mission;

/// <summary>
/// 任务完成UI的逻辑
/// </summary>
public class MissionCompleteLogic : ComponentBase {
    #region Public Properties
    public Tab_MissionBase MissionBase { get; set; }
    public bool IsShowDialogue { get; set; }
    public Obj_NPC SelectNpc { get; set; }
    #endregion

    #region built-in methods
    public override void Awake()
    {
        // Start is called directly from Awake. MissionBase must be set through InitMissionComplete
        // before the one-second wait ends, because CloseUI reads it.
        Start();
    }

    public void InitMissionComplete(Tab_MissionBase vMissionBase, bool IsShowDialogue, Obj_NPC vSelectNpc)
    {
        this.MissionBase = vMissionBase;
        this.IsShowDialogue = IsShowDialogue;
        this.SelectNpc = vSelectNpc;
    }

    void Start()
    {
        EffectManager.MissionCompleteTime = ServerTimeHelper.CurServerTime;
        AddAndProcessCoroutine(CloseUI());
    }
    #endregion

    private IEnumerator CloseUI()
    {
        yield return new WaitForSeconds(1.0f);
        UIManager.CloseUI(UIInfo.MissionCompleteUINew, false);
        // A ChapterStringID of -1 means no chapter screen. Otherwise the caches, main UI and
        // pop-up root are cleared first.
        if (MissionBase.ChapterStringID != -1)
        {
            UIManager.ClearAllCacheUI();
            UIManager.CloseMainUI();
            UIManager.ClosePopUIRoot();
            UIManager.ShowUI(UIInfo.MissionCompleteChap, OpenUIOnCall_MissionChap,
                new object[] { MissionBase.ChapterStringID,this.SelectNpc,this.MissionBase.Id,this.MissionBase.ChapterNameStringID});
        }
        GameObject.Destroy(rootObj);
    }

    void OpenUIOnCall_MissionChap(bool bSucc, object[] param)
    {
            // The unpacking indices must match the array built in CloseUI: 0 is the chapter string
            // ID, 1 the NPC, 2 the mission ID and 3 the chapter name ID. The bSucc flag is not
            // checked.
            int desID = (int)param[0];
            int chapterIDiCon = (int)param[3];
            int missionID = (int)param[2];
            Obj_NPC selectNpc = param[1] as Obj_NPC;
        CEventManager.Instance.FireEvent(EEventType.LoadMission, desID, chapterIDiCon, missionID, selectNpc);
            UIManager.CloseMainUI();
    }
}
