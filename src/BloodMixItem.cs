/*
 * Manages one selectable slot in a list of mix entries, showing its lock, selection and active
 * states through child objects and UI effects. InitInspector must run first: it binds the child
 * objects from the root's AttributeList, builds the Color table, stores Index and wires two
 * buttons that broadcast the click with that Index. The Set methods then switch child objects on
 * and off, creating an effect only under an empty parent and destroying children when turning a
 * state off. Dispose unhooks the buttons and nulls the references, after which the null-guarded
 * Set methods return early.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using ixlavo;
using Games;

public class BloodMixItem : ComponentBase
{
    public GameObject Select;
    public GameObject ZhiHui;
    public GameObject Activity;
    public GameObject m_Eff;
    public GameObject m_ActEff;
    public GameObject m_Lack;
    public GameObject m_NoLock;
    private int[] Color;
    public int Index = 0;
    void InitVariables()
    {
        // Maps Index to an effect suffix: indexes 0 to 2 use 7, 3 to 6 use 8, and 7 uses 9. For
        // example, Index 4 gives "BG_UI_xuemaironghe_08" in SetIsActivity. An Index above 7 throws
        // there.
        Color = new int[8] { 7, 7, 7, 8, 8, 8, 8, 9 };
    }

    public void OnClickItem()
    {
        // Listeners tell slots apart only by this Index, so each slot needs its own value.
        CEventManager.Instance.FireEvent<int>(EEventType.eEvent_OnClickBloodMix, Index);
    }

    public void InitInspector(int Index1)
    {
        // Color is filled here, so SetIsActivity must not be called before InitInspector.
        InitVariables();
        AttributeList mainRootAttr = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lists = mainRootAttr.m_lstGameObj;
        // Depends on the prefab's list order and needs at least seven entries.
        Select = lists[0];
        ZhiHui = lists[1];
        Activity = lists[2];
        m_Eff = lists[3];
        m_ActEff = lists[4];
        m_Lack = lists[5];
        m_NoLock = lists[6];
        Index = Index1;

        List<UIButton> lisbutton = mainRootAttr.m_lstUIButton;
        // Both buttons call the same handler, so either one selects this slot.
        lisbutton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickItem)));
        lisbutton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickItem)));
    }

    public override void Dispose()
    {
        AttributeList mainRootAttr = rootObj.GetComponent<AttributeList>();
        // Removes the handlers from the same two buttons that InitInspector wired.
        for (int i = 0; i < 2; i++)
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(mainRootAttr.m_lstUIButton[i]);
        Select = null;
        ZhiHui = null;
        Activity = null;
        m_Eff = null;
        m_ActEff = null;
        m_Lack = null;
        m_NoLock = null;
    }
    //是否解锁 true解锁
    public void SetLock(bool IsLock)
    {
        // m_Lack and m_NoLock are mutually exclusive. A true argument shows m_Lack and hides
        // m_NoLock.
        if (m_Lack == null)
            return;

        m_Lack.SetActive(IsLock);
        m_NoLock.SetActive(!IsLock);

    }

    public void SetLeftEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xuemaironghe_05", m_Eff, 0, "BG_UI_xuemai_01",1000);
    }

    public void SetActEff(bool isAct)
    {
        if (m_ActEff == null)
            return;

        if (isAct == true)
        {
            // A true argument clears the effect and returns. Only the false path creates it.
            NGUITools.DestroyChildren(m_ActEff.transform);
            return;
        }
        // The child-count check stops repeated calls from stacking duplicate effects.
        if (m_ActEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xuemaironghe_02", m_ActEff, 0, "BG_UI_xuemai_01");
        }
    }

    public void DeleteEff()
    {
        if (m_Eff != null)
            NGUITools.DestroyChildren(m_Eff.transform);
    }

    //销毁所有特效
    public void DeleteAllEff()
    {
        // Unlike the other methods there is no null guard, so this needs InitInspector to have run
        // and Dispose not yet. m_Eff is not cleared here; DeleteEff handles it.
        NGUITools.DestroyChildren(ZhiHui.transform);
        NGUITools.DestroyChildren(Select.transform);
        NGUITools.DestroyChildren(Activity.transform);
        NGUITools.DestroyChildren(m_ActEff.transform);
    }


    public void SetIsActivity(bool IsAct)
    {
        if (ZhiHui == null)
            return;

        // ZhiHui and Activity act as alternates: exactly one is shown after either branch.
        if (IsAct)
        {
            NGUITools.DestroyChildren(ZhiHui.transform);
            Activity.SetActive(true);
            if (Activity.transform.childCount == 0)
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xuemaironghe_0" + Color[Index].ToString(), Activity, 0, "BG_UI_xuemai_01");
            ZhiHui.SetActive(false);
        }
        else
        {
            NGUITools.DestroyChildren(Activity.transform);
            Activity.SetActive(false);
            ZhiHui.SetActive(true);
        }
    }

    public void SetSelect(bool IsSelect)
    {
        if (Select == null)
            return;
        Select.SetActive(IsSelect);
        // The effect is created on show and its children are destroyed on hide, so a reselect
        // rebuilds it.
        if (IsSelect)
        {
            if (Select.transform.childCount == 0)
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xuemaironghe_06", Select, 0, "BG_UI_xuemai_01");
        }
        else
            NGUITools.DestroyChildren(Select.transform);
    }

}
