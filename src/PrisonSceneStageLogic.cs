/*
 * Drives the prison scene's stage panel. Awake binds widgets from the root's AttributeList and
 * then fills the scene name and info text, so InitInspector must run before InitName, which writes
 * to labels InitInspector assigns. The exit button sends the main player to another scene.
 * CountDown switches between the exit button and a countdown built from the player's PK value and
 * last reduce time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrisonSceneStageLogic : ComponentBase
{
    public GameObject m_ExitBtn;
    public GameObject m_CoutDownPanel;
    public GameObject m_CountDown;
    public UILabel m_CountDownLabel;

    public UILabel m_PrisonName;
    public UILabel m_DicInfo;

    public override void Awake()
    {
        InitInspector();
        InitName();
    }

    /// <summary>
    /// Widgets are taken by position, so the prefab's AttributeList order must stay as follows.
    /// Objects are the exit button, the countdown panel and the countdown. Labels are the
    /// countdown, the name and the info. Button 0 gets the exit handler.
    /// </summary>
    public void InitInspector()
    {
        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> goLst = attributeList.m_lstGameObj;
        m_ExitBtn = goLst[0];
        m_CoutDownPanel = goLst[1];
        m_CountDown = goLst[2];

        List<UILabel> labelLst = attributeList.m_lstLabel;
        m_CountDownLabel = labelLst[0];
        m_PrisonName = labelLst[1];
        m_DicInfo = labelLst[2];

        var btnlist = attributeList.m_lstUIButton;

        btnlist[0].onClick.Add(new EventDelegate(ExitBtnOnClick));
    }
    

    public void InitName()
    {
        int classId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;


        var sceneClassData = Shark.DataInstance<Shark.Tab_SceneClass>.Instance.GetDataById(classId);
        // A missing SceneClass row leaves the name label as the prefab set it.
        if (sceneClassData != null)
        {
            m_PrisonName.text = sceneClassData.Name;
        }

        m_DicInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{1410003}");

    }

    public void ExitBtnOnClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans cgWorldTrans = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans();
        cgWorldTrans.SceneId = 30 ;

        ObjManager.Instance.MainPlayer.ChangeScene(cgWorldTrans);
    }

    public void CountDown()
    {
        if (m_CountDownLabel == null)
        {
            return;
        }

        var playerData = GameManager.gameManager.PlayerDataPool;
        int pkValue = playerData.PkValue;
        long lastReduceTime = playerData.LastReducePkValueTime;

        // A PK value of zero ends the wait: the exit button comes back and both countdown widgets
        // hide.
        if (pkValue == 0)
        {
            m_ExitBtn.SetActive(true);
            m_CountDownLabel.gameObject.SetActive(false);
            m_CoutDownPanel.gameObject.SetActive(false);
            return;

        }
        DateTime dt1 = new DateTime(lastReduceTime);
        // Multiplying by 10000 turns milliseconds into DateTime's 100-nanosecond ticks, so the
        // server time is read as milliseconds, while lastReduceTime is used as ticks as it is.
        DateTime dt2 = new DateTime(ServerTimeHelper.CurServerTime * 10000) ;
        // Only a future reduce time rewrites the text. For example, 1 h 5 min 3 s left gives "1",
        // unit, "5", unit, "3", unit. Otherwise the label keeps its last text, but the countdown
        // is still shown below.
        if (dt1 > dt2)
        {
            TimeSpan ts = dt1 - dt2;
            m_CountDownLabel.text = ts.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}")
                + ts.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}")
                + ts.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");

        }
        m_ExitBtn.SetActive(false);
        m_CoutDownPanel.gameObject.SetActive(true);
        m_CountDownLabel.gameObject.SetActive(true);


    }
}
