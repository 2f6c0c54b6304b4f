/*
 * One entry in the hall list. InitItem fills labels and background, queues the head icon load,
 * shows the passed marker from mission data and greys the entry when the player is under its level
 * limit. Clicking locks the hall through CopySceneScrollViewEnable false and opens the info UI.
 * The SendInfo callback then fires COPYSCENECHANGE with the stored Index so the info panel loads
 * that boss.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

// 副本活动选择界面 左侧列表中的一项
public class BossCopySceneItem : ComponentBase {
    private UILabel m_Title;
    private UILabel m_MonsterName;
    private UILabel m_LevelTips;
    private UILabel m_Desc;


    private GrayUISprite m_Bg;
    private GrayUISprite m_icon;
    private GrayUISprite m_bg2;
    private GrayUITexture m_HeadIcon;
    private GameObject m_Per;
    /// <summary>
    /// Holds the id passed to InitItem, which the hall passes as the row's ID, and later becomes
    /// the COPYSCENECHANGE payload.
    /// </summary>
    private int Index = -1;
    private int StartMd;
    private int StartMdMax;
    private int StartMd2;
    private int StartCopyId;
    private int StartCopyId2;
    // 副本数据
    private Tab_ShiLianBoss CopySceneData
    {
        get;
        set;
    }
    /// <summary>
    /// Copy ids map onto mission ids in two ranges. From StartCopyId they go onto
    /// StartMd..StartMdMax, and past that onto a range starting at StartMd2, offset by
    /// StartCopyId2.
    /// </summary>
    private void InitVariables()
    {
        StartMd = 374;
        StartMdMax = 379;
        StartMd2 = 1073;
        StartCopyId = 900;
        StartCopyId2 = 906;
    }
    public override void Awake()
    {
        InitInspector();
    }
    private void InitInspector()
    {
        InitVariables();

        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> objs = attrList.m_lstGameObj;
        m_Bg = objs[0].GetComponent<GrayUISprite>();
        m_bg2 = objs[1].GetComponent<GrayUISprite>();
        m_HeadIcon = objs[2].GetComponent<GrayUITexture>();
        m_Per = objs[3];
        List<UILabel> lables = attrList.m_lstLabel;
        m_Title = lables[0];
        m_MonsterName = lables[1];
        m_LevelTips = lables[2];
        m_Desc = lables[3];

        // One button is wired, and Dispose removes exactly that one.
        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(SignTypeBtnOnClick));

    }
    public override void Dispose()
    {
        var attrList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }

        m_Bg = null;
        m_bg2 = null;
        m_HeadIcon = null;
        m_Per = null;
        m_Title = null;
        m_MonsterName = null;
        m_LevelTips = null;
        m_Desc = null;
    }
    public void InitItem(Tab_ShiLianBoss vBossInfo, int index)
    {
        int copyPass = 0;
        // Example: ID 902 gives 374 + 2 = 376, which is at most 379, so mission 376 is read. ID
        // 910 gives 384, which is past 379, so the lookup uses 1073 + 910 - 906 = 1077.
        if (StartMd + vBossInfo.ID - StartCopyId <= StartMdMax)
        {
            copyPass = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(StartMd + vBossInfo.ID - StartCopyId));
        }
        else {
            copyPass = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(StartMd2 + vBossInfo.ID - StartCopyId2));
        }
        // Only a mission value of exactly 1 shows the marker.
        if (copyPass == 1)
        {
            m_Per.SetActive(true);
        }
        else
        {
            m_Per.SetActive(false);
        }

        int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        Index = index;
        CopySceneData = vBossInfo;
        m_Title.text = CopySceneData.CSName;
        m_MonsterName.text = CopySceneData.BossName;
        m_Desc.text = Utils.GetClientDictionaryString_WithNameSex("#{" + CopySceneData.DictID + "}");
        m_Bg.spriteName = vBossInfo.BgName;
        // The head icon loads through an asset-bundle task, so it may appear after the labels.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/BossIcon/" + vBossInfo.bossicon, m_HeadIcon));
        // Only the locked case changes the look. An unlocked entry keeps the prefab's default
        // appearance, since the hall builds fresh copies each time.
        if (level < CopySceneData.LevelLimit)
        {
            m_LevelTips.gameObject.SetActive(true);
            m_Bg.SetGray();
            m_HeadIcon.SetGray();
            m_bg2.SetGray();
        }
    }

    public void SendInfo(bool bSucc, object[] param)
    {
        // Runs once the info UI is shown, so the panel's COPYSCENECHANGE listener exists before it
        // fires.
        CEventManager.Instance.FireEvent<int>(EEventType.COPYSCENECHANGE, Index);
    }

    // 按下类型按钮
    public void SignTypeBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // The hall is locked before the info panel opens over it.
        CEventManager.Instance.FireEvent<bool>(EEventType.CopySceneScrollViewEnable, false);
        UIManager.ShowUI(UIInfo.CopySceneInfoUI, SendInfo);
    }

}
