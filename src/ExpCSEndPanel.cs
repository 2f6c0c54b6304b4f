/*
 * Shows the end-of-run results for a GC_ExpCSUI message: kill count and experience come from the
 * pooled ExpCSData, and the time shown is the LogicTime of table row 702. Init animates the
 * experience with an iTween that calls UpdateExp on each step, and UpdateExp picks its unit suffix
 * from the m_Type that SetExp set first. A best-record badge is chosen by comparing CurRecord with
 * BestRecord. Init then starts the parent's countdown, and the end of the countdown leads to the
 * same exit as a click.
 */
using Games.LogicObj;
using Shark;
using System;
using ixlavo.hotfix;
using UnityEngine;

public class ExpCSEndPanel : CopyEndBasePanel
{
    public UILabel m_Time;
    public UILabel m_Kill;
    public UILabel m_Exp;
    public UnityEngine.GameObject m_BestRecord;
    public UILabel m_BestRecordLabel;
    public UnityEngine.GameObject m_BestRecordEffectPos;
    const string BestRecordEffectName = "BG_UI_jingyanjiesuan_01";
    public UILabel ExitLabel;
    Obj_MainPlayer vMainPlayer { get { return ObjManager.Instance.MainPlayer; } }
    /// <summary>
    /// Scale chosen by SetExp, from 0 to 3, and read by UpdateExp on every tween step, so it must
    /// be set before the tween starts.
    /// </summary>
    int m_Type = 0;
    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpCSUI ExpCS = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpCSUI;
        // Returning here leaves m_parent unset, so no countdown starts for a message of another
        // type.
        if (ExpCS == null) return;
        m_parent = parent;
        ExpCSData data = GameManager.gameManager.PlayerDataPool.ExpCSData;
        m_Kill.text = data.MonsterKillNum.ToString();
        SetExp(data.Exp);
        Tab_CopySceneLimit itab = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(702);
        if (itab != null)
        {
            // LogicTime is in milliseconds: 125000 gives 125 s, shown as 2 and 5.
            m_Time.text = string.Format("{0}分{1}秒", itab.LogicTime / 1000 / 60, (itab.LogicTime / 1000) % 60);
        }
        // With no previous record, the badge and effect show but the label is hidden. A current
        // record that is not above the best shows no badge at all.
        if (ExpCS.BestRecord == 0)
        {
            ShowBestRecord(0, 2);
        }
        else if (ExpCS.CurRecord > ExpCS.BestRecord)
        {
            // The ratio is rounded to two places and turned into a percent. CurRecord 150 over
            // BestRecord 100 gives 1.5, so n is 150 and the label shows 50%.
            long n = (long)(Math.Round(ExpCS.CurRecord*1.0 / ExpCS.BestRecord, 2) * 100);
            if (n == 0)
            {
                // This branch shows the plain difference instead, formatted by
                // Utils.GetExpStringNoDot.
                n = ExpCS.CurRecord - ExpCS.BestRecord;
                ShowBestRecord(n, 1);
            }
            else
            {
                ShowBestRecord(n, 0);
            }
        }
        if (m_parent != null) m_parent.StartCountDown();
    }

    /// <summary>
    /// Reduces the value to a two-decimal figure in a power-of-ten unit and tweens the label from 0
    /// to it over 2 seconds. Integer division truncates first: 123456789 is at least 10^8, so
    /// 123456789 / 10^6 = 123, which becomes 1.23 with the 10^8 suffix.
    /// </summary>
    void SetExp(long lExp)
    {
        float num = 0;
        if (lExp >= 1000000000000)
        {
            m_Type = 0;
            num = lExp / 10000000000 / 100.0f;
        }
        else if (lExp >= 100000000)
        {
            m_Type = 1;
            num = lExp / 1000000 / 100.0f;
        }
        else if (lExp >= 10000)
        {
            m_Type = 2;
            num = lExp / 100 / 100.0f;
        }
        else
        {
            m_Type = 3;
            num = lExp;
        }

        // iTween sends the interpolated float to the method named by onupdate on rootObj, so
        // UpdateExp must keep that name and its single float parameter.
        iTween.ValueTo(rootObj, iTween.Hash(
            "name", "ValueTo",
			"from", 0,
			"to", num,
            "onupdate", "UpdateExp",
			"time", 2,
			"delay", 0.0f));
    }

    /// <summary>
    /// Formats each tween step with two decimals and the suffix for m_Type. Type 3 shows the raw
    /// float, which can carry a fraction while the tween is running.
    /// </summary>
    void UpdateExp(float nNowValue)
    {
        switch (m_Type)
        {
            case 0:
                m_Exp.text = $"{nNowValue:N2}万亿";
                break;
            case 1:
                m_Exp.text = $"{nNowValue:N2}亿";
                break;
            case 2:
                m_Exp.text = $"{nNowValue:N2}万";
                break;
            case 3:
                m_Exp.text = $"{nNowValue}";
                break;
        }
    }

    /// <summary>
    /// For type 0, ratio is a percent of the best, so 100 means equal. Type 1 shows a raw amount,
    /// and type 2 hides the label. The effect is created on every call.
    /// </summary>
    public void ShowBestRecord(long ratio, int type)
    {
        Debug.Log("ShowBestRecord Type = " + type.ToString());
        m_BestRecord.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_jingyanjiesuan_01", m_BestRecordEffectPos, 0, BestRecordEffectName, -1, null);
        m_BestRecordLabel.gameObject.SetActive(true);
        if (type == 0)
        {
            m_BestRecordLabel.text = StrDictionary.GetClientDictionaryString("#{1669158}") + (ratio - 100).ToString() + "%";
        }
        else if (type == 1)
        {
            m_BestRecordLabel.text = StrDictionary.GetClientDictionaryString("#{1669158}") + Utils.GetExpStringNoDot(ratio);
        }
        else if (type == 2)
        {
            m_BestRecordLabel.gameObject.SetActive(false);
        }
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
           UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    public override void CountDownEnd()
    {
        MaskOnClck();
    }
    /// <summary>
    /// The team leader sends OptRequest 3 and everyone else sends 0, then movement stops and the
    /// parent closes. CountDownEnd routes here, so a timeout behaves like a click.
    /// </summary>
    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd opt = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            opt.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(opt);
        }
        else
        {
            opt.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(opt);
        }

        vMainPlayer.CancelAllMoveOpt();
        if (m_parent != null) m_parent.ClosePanel();
    }
}
