/*
 * Shows the goal rows of the current copy scene stage in a UITable. UpdateCopySceneStage reads the
 * stage row keyed by CopySceneId * 100 + CopySceneStage, sets the title and splits CopySceneParam
 * into main values and tip values. It builds up to three rows from the StageInfo template: main
 * text, an optional icon row, and tip text, each placed below the one before by its measured
 * height. OnEnable runs that build, and Awake calls OnEnable after binding widgets. Dispose
 * unregisters the events and destroys the rows. A TianDaoShengYuan event sets a flag that later
 * builds apply to the first row, and two buttons toggle a sliding how-to-play panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 铜钱副本阶段UI
/// </summary>
public class MoneyCopySceneStageUILogic : ComponentBase
{
    public UILabel m_Titils;
    public GameObject StageInfo;
    public UITable m_Table;
    public TweenScale ScaleTween;
    public TweenPosition PositionTween;
    public UILabel Tips;

    public GameObject m_TianDaoShengYuanSprite;

    public GameObject m_HowToPlayBtn;
    public GameObject m_HowToPlayPanel;

    private bool IsFirstShow = true;

    /// <summary>
    /// Set by TianDaoShengYuanLvl and cleared at the end of OnEnable. While it is true,
    /// UpdateCopySceneStage applies that mode again to the rebuilt first row.
    /// </summary>
    private bool IsTianDaoShengYuan = false;

    private void InitInspector()
    {
        // Objects, labels and buttons are bound by fixed index, so the AttributeList lists on the
        // prefab must keep this order.
        AttributeList cmpAttrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> goList = cmpAttrList.m_lstGameObj;

        m_Table = goList[0].GetComponent<UITable>();
        StageInfo = goList[1];
        ScaleTween = goList[2].GetComponent<TweenScale>();
        PositionTween = goList[3].GetComponent<TweenPosition>();
        m_TianDaoShengYuanSprite = goList[4];
        m_HowToPlayBtn = goList[5];
        m_HowToPlayPanel = goList[6];

        List<UISprite> spriteList = cmpAttrList.m_lstSprite;

        List<UILabel> labelList = cmpAttrList.m_lstLabel;
        m_Titils = labelList[0];
        Tips = labelList[1];

        List<UIButton> buttonList = cmpAttrList.m_lstUIButton;
        // Button 0 toggles the how-to-play panel, button 1 opens the TianDaoShengYuan UI and
        // button 2 closes the how-to-play panel.
        buttonList[0].onClick.Add(new EventDelegate(OnClickHowToPlay));
        buttonList[1].onClick.Add(new EventDelegate(OnClickTianDaoShengYuan));
        buttonList[2].onClick.Add(new EventDelegate(CloseHowToPlayPanel));
    }

    public void OnEnable()
    {
        // Tips starts collapsed to zero scale on every enable.
        Tips.transform.localScale = new Vector3(0f, 0f, 1f);

        CEventManager.Instance.RegisterEvent<bool>(EEventType.OnLevelUI, RefreshPanel);

        CEventManager.Instance.RegisterEvent(EEventType.InitTianDaoShengYuan, TianDaoShengYuanLvl);

        // The build runs while IsTianDaoShengYuan still holds its earlier value; the flag is
        // cleared and the sprite hidden only afterwards.
        UpdateCopySceneStage();

        IsTianDaoShengYuan = false;
        m_TianDaoShengYuanSprite.SetActive(false);
    }

    public override void Awake()
    {
        InitInspector();
        // Awake runs the enable path itself, so event registration and the first build happen as
        // soon as the widgets are bound.
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.OnLevelUI, RefreshPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.InitTianDaoShengYuan, TianDaoShengYuanLvl);
        // Destroying the rows means the next UpdateCopySceneStage starts from an empty table.
        NGUITools.DestroyChildren(m_Table.transform);
    }

    public void RefreshPanel(bool IsOpen)
    {
        // Only a close (false) is handled: it resets the first-show flag and re-enables the
        // position tween. An open does nothing.
        if (!IsOpen)
        {
            IsFirstShow = true;
            PositionTween.enabled = true;
        }  
    }

    /// <summary>
    /// 初始化天道生猿
    /// </summary>
    public void TianDaoShengYuanLvl()
    {
        IsTianDaoShengYuan = true;

        // Only the first row, if there is one, is switched to this mode; CheckAndAddComp returns
        // its CopySceneStageItem.
        if (m_Table.GetChildList().Count != 0)
        {
            CopySceneStageItem Item = this.CheckAndAddComp<CopySceneStageItem>(m_Table.transform.GetChild(0).gameObject, true, null);
            Item.InitTianDaoShengYuan();
        }

        m_Table.Reposition();

        // The rank entry is chosen by the TianDaoShengYuan mission data value. The sprite is shown
        // while that entry lists fewer than 5 player guids, and this method never hides it.
        if (GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank[GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.TianDaoShengYuan)].PlayerGuid.Count < 5)
        {
            if (!m_TianDaoShengYuanSprite.activeSelf)
            {
                m_TianDaoShengYuanSprite.SetActive(true);
            }
        }
        // Sets the sprite's scale tween to a 1 second ping-pong toward 0.95.
        m_TianDaoShengYuanSprite.GetComponent<TweenScale>().to = new Vector3(0.95f, 0.95f, 0.95f);
        m_TianDaoShengYuanSprite.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
        m_TianDaoShengYuanSprite.GetComponent<TweenScale>().duration = 1f;
    }

    public int GetNextJuLingCSbaseId(Shark.EJuLingCsType vType)
    {
        // Stays -1 for any other type, and -1 is also returned when the cap config row is missing.
        int NextId = -1;
        if (vType == Shark.EJuLingCsType.JuLingCsType_GongJin)
        {
            // The next id is the stored score plus 1, and a score of 0 maps to the first id,
            // 101001. The id is then clamped to the config cap, and if its last three digits are
            // above 9 it rolls over to the next block. Score 101004 gives 101005, which stays as
            // is. Score 101009 gives 101010, and 101010 % 1000 = 10 > 9 makes it (101 + 1) * 1000
            // + 1 = 102001.
            NextId = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.GongJinJuLingScore) + 1;
            if (NextId == 1)
            {
                NextId = 101001;
            }

            Shark.Tab_ClientConfig pMaxPoint = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(2400);
            if (null == pMaxPoint)
            {
                return -1;
            }
            if (NextId >= pMaxPoint.Param)
            {
                NextId = pMaxPoint.Param;
            }
            if ((NextId % 1000) > 9)
            {
                NextId = (NextId / 1000 + 1) * 1000 + 1;
            }
        }
        else if (vType == Shark.EJuLingCsType.JuLingCsType_FangShou)
        {
            // Same steps as the GongJin branch, starting at 201001 and capped by config row 2401.
            NextId = (int)GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.FangShouJuLingScore) + 1;
            if (NextId == 1)
            {
                NextId = 201001;
            }

            Shark.Tab_ClientConfig pMaxPoint = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(2401);
            if (null == pMaxPoint)
            {
                return -1;
            }
            if (NextId >= pMaxPoint.Param)
            {
                NextId = pMaxPoint.Param;
            }
            if ((NextId % 1000) > 9)
            {
                NextId = (NextId / 1000 + 1) * 1000 + 1;
            }
        }

        return NextId;
    }

    public bool IsJuLingAtt(int sceneId)
    {
        // Inclusive ranges: 1100 to 1130 here and 1131 to 1160 in IsJuLingDef, so no scene id is
        // in both.
        if (sceneId >= 1100 && sceneId <= 1130)
        {
            return true;
        }
        return false;
    }

    public bool IsJuLingDef(int sceneId)
    {
        if (sceneId >= 1131 && sceneId <= 1160)
        {
            return true;
        }
        return false;
    }

    private void UpdateCopySceneStage()
    {
        bool IsTwoArr = false;

        Debug.LogError(" here is moneyCopySceneStageUI");

        // Copy scenes 750 to 752 always use stage 0, which overwrites the stored stage.
        if (GameManager.gameManager.PlayerDataPool.CopySceneId <= 752 && GameManager.gameManager.PlayerDataPool.CopySceneId >= 750)
        {
            GameManager.gameManager.PlayerDataPool.CopySceneStage = 0;
        }
        // Stage rows are keyed by scene id times 100 plus stage; for example, scene 1201 at stage
        // 3 reads row 120103.
        Shark.Tab_CopySceneStageDic CurDataById = Shark.DataInstance<Shark.Tab_CopySceneStageDic>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId * 100 + GameManager.gameManager.PlayerDataPool.CopySceneStage);
        Shark.Tab_CopySceneLimit DataById = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);

        // With no stage row, the title is hidden and the rows are destroyed. A missing limit row
        // on its own returns without touching the current rows.
        if (null == CurDataById)
        {
            m_Titils.gameObject.SetActive(false);
            NGUITools.DestroyChildren(m_Table.transform);
        }
        if (null == CurDataById || null == DataById)
        {
            return;
        }

        int high = 0;
        int high2 = 0;

        m_Titils.gameObject.SetActive(true);

        // Existing rows are kept only when the stage has no icon row and the table holds exactly
        // two rows, which are then reused as the main and tip rows. Any other layout is rebuilt
        // from scratch.
        if (CurDataById.IconId != -1 || m_Table.GetChildList().Count != 2)
        {
            NGUITools.DestroyChildren(m_Table.transform);
        }

        // The JuLing title prefix is chosen by RunningScene, not by CopySceneId.
        int CurrentCopySceneId = GameManager.gameManager.RunningScene;

        m_Titils.text = CurDataById.Titils;

        //判断是不是攻城掠地
        if (IsJuLingAtt(CurrentCopySceneId))
        {
            // When the next JuLing stage row exists, its rank description is put in front of the
            // title.
            int s = GetNextJuLingCSbaseId(Shark.EJuLingCsType.JuLingCsType_GongJin);
            Shark.Tab_JuLingCSbase pCurStage = Shark.DataInstance<Shark.Tab_JuLingCSbase>.Instance.GetDataById(s);
            if (null != pCurStage)
            {
                m_Titils.text = pCurStage.RankDesc + CurDataById.Titils;
            }
        }
        //判断是不是保境安民
        else if (IsJuLingDef(CurrentCopySceneId))
        {
            int s = GetNextJuLingCSbaseId(Shark.EJuLingCsType.JuLingCsType_FangShou);
            Shark.Tab_JuLingCSbase pCurStage = Shark.DataInstance<Shark.Tab_JuLingCSbase>.Instance.GetDataById(s);
            if (null != pCurStage)
            {
                m_Titils.text = pCurStage.RankDesc + CurDataById.Titils;
            }
        }

        int[] Param1 = new int[10];   //主Title
        int Param1_Index = 0;
        int Param2_Index = 0;
        int[] Param2 = new int[10];   //Tip

        // The first DicNum values go to Param1, the next Tips1Num go to Param2, and the rest are
        // dropped. With DicNum 2, Tips1Num 1 and params [5, 8, 3, 9], Param1 starts [5, 8], Param2
        // starts [3] and 9 is ignored; unfilled slots stay 0.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.CopySceneParam.Count; i++)
        {
            if (i < CurDataById.DicNum)
            {
                Param1[Param1_Index++] = GameManager.gameManager.PlayerDataPool.CopySceneParam[i];
            }
            if (i >= CurDataById.DicNum && i < CurDataById.DicNum + CurDataById.Tips1Num)
            {
                Param2[Param2_Index++] = GameManager.gameManager.PlayerDataPool.CopySceneParam[i];
            }
        }

        // The button and panel are hidden on every build, and the button comes back only when the
        // stage has how-to-play text.
        m_HowToPlayBtn.gameObject.SetActive(false);
        m_HowToPlayPanel.gameObject.SetActive(false);

        if (CurDataById.PlayStrDic > 0)
        {
            m_HowToPlayBtn.gameObject.SetActive(true);

            m_HowToPlayPanel.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + CurDataById.PlayStrDic + "}");
        }

        //初始化信息
        if (CurDataById.StageDic > 0)
        {
            string StrTipText = string.Empty;

            //神灵之域第一人
            if (CurDataById.ID == 60000)
            {
                // Summing all ten slots gives the sum of the DicNum values, since the unused slots
                // are 0.
                int count = 0;
                for(int i = 0; i < Param1.Length; i++)
                {
                    count += Param1[i];
                }
                
                StrTipText = StrDictionary.GetClientDictionaryString("#{" + CurDataById.StageDic + "}", count, PlayerPreferenceData.ShengLingSelectBossCount);
            }
            else
            {
                StrTipText = InitStr(CurDataById.StageDic, CurDataById.DicNum, Param1);
            }

            GameObject Sprit = null;

            // Row 0 is reused unless the table is empty or an icon row forces a fresh layout.
            if (m_Table.GetChildList().Count == 0 || CurDataById.IconId != -1)
            {
                Sprit = NGUITools.AddChild(m_Table.gameObject, StageInfo);
            }
            else
            {
                Sprit = m_Table.GetChildList()[0].gameObject;
            }

            CopySceneStageItem TempItem = this.CheckAndAddComp<CopySceneStageItem>(Sprit, true, null);
            TempItem.InitCopySceneStage(StrTipText, -1);
            // The measured height plus a 10-unit gap is how far below row 0 the next row is
            // placed.
            high = TempItem.Getwide1() + 10;

            if (m_Table.GetChildList()[0].Find("LabelPanel").gameObject.transform.Find("Label").gameObject.GetComponent<UILabel>().localSize.y <= 36)
            {
                IsTwoArr = true;
            }
            rootObj.GetComponent<UILabel>();
        }

        m_Table.Reposition();

        //初始化信息2
        if (CurDataById.IconId != -1)
        {
            string StrTipText = "-1";
            // The icon row gets no text ("-1") and is given the stage key instead.
            GameObject Sprit = NGUITools.AddChild(m_Table.gameObject, StageInfo);
            CopySceneStageItem TempItem1 = this.CheckAndAddComp<CopySceneStageItem>(Sprit, true, null);
            TempItem1.InitCopySceneStage(StrTipText, GameManager.gameManager.PlayerDataPool.CopySceneId * 100 + GameManager.gameManager.PlayerDataPool.CopySceneStage);
            high2 = TempItem1.Getwide2();

            if (high != 0)
            {
                // Placed high units below row 0 by hand; Reposition is used only when there is no
                // main row.
                TempItem1.rootTransform.localPosition = new Vector3(m_Table.GetChildList()[0].localPosition.x, m_Table.GetChildList()[0].localPosition.y - high, 0f);
            }
            else
            {
                m_Table.Reposition();
            }
        }

        //初始化Tip
        if (CurDataById.StageTip > 0)
        {
            string StrTipText = InitStr(CurDataById.StageTip, CurDataById.Tips1Num, Param2);
            GameObject Sprit = null;
            // A new tip row is added when only the main row exists or the layout is fresh;
            // otherwise the existing second row is reused and shown again.
            if (m_Table.GetChildList().Count == 1 || CurDataById.IconId != -1)
            {
                Sprit = NGUITools.AddChild(m_Table.gameObject, StageInfo);
            }
            else
            {
                Sprit = m_Table.GetChildList()[1].gameObject;
                Sprit.SetActive(true);
            }

            CopySceneStageItem TempItem = this.CheckAndAddComp<CopySceneStageItem>(Sprit, true, null);
            TempItem.InitCopySceneStage(StrTipText, -1);

            // Places the tip under the icon row if there is one, otherwise under the main row, and
            // otherwise leaves the layout to the table.
            if (high2 != 0)
            {
                TempItem.rootTransform.localPosition = new Vector3(m_Table.GetChildList()[1].localPosition.x, m_Table.GetChildList()[1].localPosition.y - high2, 0f);
            }
            else if ( high != 0 )
            {
                TempItem.rootTransform.localPosition = new Vector3(m_Table.GetChildList()[0].localPosition.x, m_Table.GetChildList()[0].localPosition.y - high, 0f);
            }
            else
            {
                m_Table.Reposition();
            }
        }
        else
        {
            // When this stage has no tip, a reused second row is hidden rather than destroyed, so
            // it stays available for reuse.
            m_Table.Reposition();

            // Null if the table has no rows here.
            GameObject Fir = m_Table.GetChildList().Count != 0 ? m_Table.GetChildList()[0].gameObject : null;
            if (m_Table.transform.childCount >= 2)
            {
                GameObject Sec = m_Table.GetChildList()[1].gameObject;
                if (null != Sec)
                {
                    Sec.SetActive(false);
                }
            }
        }
            
        m_Table.Reposition();

        // The rows rebuilt above have lost the TianDaoShengYuan state, so it is applied again
        // while the flag is set.
        if (IsTianDaoShengYuan)
        {
            if (m_Table.GetChildList().Count != 0)
            {
                CopySceneStageItem Item = this.CheckAndAddComp<CopySceneStageItem>(m_Table.transform.GetChild(0).gameObject, true, null);
                Item.InitTianDaoShengYuan();
            }

            m_Table.Reposition();

            if (GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank[GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.TianDaoShengYuan)].PlayerGuid.Count < 5)
            {
                if (!m_TianDaoShengYuanSprite.activeSelf)
                {
                    m_TianDaoShengYuanSprite.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// 玩法点击事件
    /// </summary>
    public void OnClickHowToPlay()
    {
        // Swapping from and to on both tweens makes each click play the slide and fade in the
        // opposite direction to the click before.
        var temp = m_HowToPlayPanel.GetComponent<TweenColor>().from;
        m_HowToPlayPanel.GetComponent<TweenColor>().from = m_HowToPlayPanel.GetComponent<TweenColor>().to;
        m_HowToPlayPanel.GetComponent<TweenColor>().to = temp;

        var temp1 = m_HowToPlayPanel.GetComponent<TweenPosition>().from;
        m_HowToPlayPanel.GetComponent<TweenPosition>().from = m_HowToPlayPanel.GetComponent<TweenPosition>().to;
        m_HowToPlayPanel.GetComponent<TweenPosition>().to = temp1;

        m_HowToPlayPanel.GetComponent<TweenPosition>().ResetToBeginning();
        m_HowToPlayPanel.GetComponent<TweenColor>().ResetToBeginning();
        m_HowToPlayPanel.GetComponent<TweenColor>().enabled = true;
        m_HowToPlayPanel.GetComponent<TweenPosition>().enabled = true;

        // When the panel is heading to (378, -12, 0), the button is turned 180 degrees about z;
        // otherwise it is given the other rotation.
        if (m_HowToPlayPanel.GetComponent<TweenPosition>().to == new Vector3(378f, -12f, 0f))
        {
            m_HowToPlayBtn.transform.localRotation = new Quaternion(0f, 0f, 1f, 0f);
        }
        else
        {
            m_HowToPlayBtn.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
        }
            

        m_HowToPlayPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭玩法界面
    /// </summary>
    public void CloseHowToPlayPanel()
    {
        // Hides the panel only when its current tween target is (378, -12, 0), the same position
        // that OnClickHowToPlay checks.
        if (m_HowToPlayPanel.GetComponent<TweenPosition>().to == new Vector3(378f, -12f, 0f))
        {
            m_HowToPlayPanel.gameObject.SetActive(false);
        }
    }

    public void ShowPanelDisappear()
    {
        // Plays the scale tween backward from its current state.
        ScaleTween.PlayReverse();
    }

    public void StartSJCopyScene()
    {
    }

    /// <summary>
    /// 拼接字符串
    /// </summary>
    public string InitStr(int StrId, int Count, int[] Parm)
    {
        // Reads the same stage row as UpdateCopySceneStage, so both depend on the same CopySceneId
        // and CopySceneStage.
        Shark.Tab_CopySceneStageDic CurDataById = Shark.DataInstance<Shark.Tab_CopySceneStageDic>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId * 100 + GameManager.gameManager.PlayerDataPool.CopySceneStage);

        string StrTemp1 = null;
        string StrTemp2 = null;
        string StrTemp3 = null;

        // Each of the first three values gets one colour tag when it reaches its TipNumIDList
        // threshold and another when it is below; for example, 4 against a threshold of 5 gets the
        // second tag. All three are read whatever Count is.
        if (Parm[0] >= CurDataById.TipNumIDList[0])
        {
            StrTemp1 = "[00c200FF]" + Parm[0];
        }
        else
        {
            StrTemp1 = "[ff0a0a]" + Parm[0];
        }

        if (Parm[1] >= CurDataById.TipNumIDList[1])
        {
            // Scene 1201 formats its second value with GetBigValueString.
            if (GameManager.gameManager.PlayerDataPool.CopySceneId == 1201)
            {
                StrTemp2 = "[00c200FF]" + ixlavo.hotfix.Utils.GetBigValueString(Parm[1]);
            }
            else
            {
                StrTemp2 = "[00c200FF]" + Parm[1];
            }
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.CopySceneId == 1201)
            {
                StrTemp2 = "[ff0a0a]" + ixlavo.hotfix.Utils.GetBigValueString(Parm[1]);
            }
            else
            {
                StrTemp2 = "[ff0a0a]" + Parm[1];
            }
        }

        if (Parm[2] >= CurDataById.TipNumIDList[2])
        {
            StrTemp3 = "[00c200FF]" + Parm[2];
        }
        else
        {
            StrTemp3 = "[ff0a0a]" + Parm[2];
        }

        // Count sets how many coloured values are passed to the dictionary string; any count other
        // than 0 to 3 returns null.
        if (Count == 0)
        {
            return ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + StrId + "}");
        }
        if (Count == 1)
        {
            return ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + StrId + "}", StrTemp1);
        }
        if (Count == 2)
        {
            return ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + StrId + "}", StrTemp1, StrTemp2);
        }
        if (Count == 3)
        {
            return ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + StrId + "}", StrTemp1, StrTemp2, StrTemp3);
        }

        return null;
    }

    public void OnClickTianDaoShengYuan()
    {
        // Once the UI is shown, the event sends the TianDaoShengYuan mission data value plus 1.
        UIManager.ShowUI(EUIID.UI_ShengLingTianDaoShengYuan, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent<int>(EEventType.MissionUIInitShengTianDaoShengYuan, GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.TianDaoShengYuan) + 1);
        });
    }
}
