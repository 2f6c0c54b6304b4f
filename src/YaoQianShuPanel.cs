/*
 * Shows a panel that previews reward items from the first Tab_StarSkyMoneyTree row and runs a
 * timed accelerometer session. The free and get buttons open the backpack, record m_Type as 0 or
 * 1, switch the animation and its effects, and start TiemTick. TiemTick waits three seconds and
 * then samples the accelerometer once a second for five seconds. It then reveals the OK button,
 * which sends m_Type and hides itself, so each request needs a new session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;


/// <summary>
/// 摇钱树
/// </summary>
public class YaoQianShuPanel : ComponentBase
{
    UIScrollView DropView;
    UIGrid DropGrid;
    GameObject DropItem;
    UILabel Cost;
    UILabel Count;

    /// <summary>
    /// Reset at the start of each TiemTick run and incremented for each sample that TiemTick
    /// counts.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Set by the last free (0) or get (1) press and sent by OnOkBtnClick.
    /// </summary>
    int m_Type=0;
    private GameObject m_OKBtn;
    private Animator m_Anima;

    public override void Awake()
    {
        AttributeList attrlist = GetAttrList();
        DropView = attrlist.m_lstGameObj[0].GetComponent<UIScrollView>();
        DropGrid = attrlist.m_lstGameObj[1].GetComponent<UIGrid>();
        DropItem = attrlist.m_lstGameObj[2];

        Cost = attrlist.m_lstLabel[0];
        Count = attrlist.m_lstLabel[1];

        this.m_Anima = attrlist.m_lstGameObj[4].GetComponent<Animator>();

        attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
        attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnHelpBtnClick));
        attrlist.m_lstUIButton[2].onClick.Add(new EventDelegate(OnFreeBtnClick));
        attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(OnGetBtnClick));
        attrlist.m_lstUIButton[4].onClick.Add(new EventDelegate(OnOkBtnClick));
        m_OKBtn = attrlist.m_lstUIButton[4].gameObject;
        Init();
    }

    /// <summary>
    /// Unhooks the five buttons wired in Awake and the button on every preview item that Init
    /// created.
    /// </summary>
    public override void Dispose()
    {
        AttributeList attrlist = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 5; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrlist.m_lstUIButton[i]);
        }

        for (int i = 0; i < DropGrid.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(DropGrid.transform.GetChild(i).GetComponent<UIButton>());
        }

        DropView = null;
        DropGrid = null;
        DropItem = null;
        Cost = null;
        Count = null;
        this.m_Anima = null;
    }

    private void Init()
    {
        // Only the first row the enumerator yields is used.
        var x = DataInstance<Tab_StarSkyMoneyTree>.Instance.GetData().GetEnumerator();
        x.MoveNext();
        Tab_StarSkyMoneyTree tabmoney = x.Current.Value;
        if (tabmoney == null) return;
        for (int i = 0; i < tabmoney.ShowItemList.Count; i++)
        {
            // The template is cloned once per entry in ShowItemList and is not itself placed in
            // the grid.
            GameObject go = Instantiate(DropItem, DropGrid.transform);
            CItem citem = new CItem();
            citem.ItemId = tabmoney.ShowItemList[i];
            UIItemCtrl ctrl = CheckAndAddComp<UIItemCtrl>(go);
            ctrl.ChangeItem(citem);
            ctrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[3]);
            ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ctrl.BtnOnClick));

        }

        // The counter shows the mission data value over a fixed 3, for example "2/3".
        Count.text = string.Concat(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDDataType_MTP), "/3");
        // Repositioning the grid before resetting the scroll view lets the view measure the final
        // layout.
        DropGrid.Reposition();
        DropView.ResetPosition();
        // The OK button stays hidden until a TiemTick run finishes.
        m_OKBtn.SetActive(false);
    }


    private void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.YaoQianShuUI);
    }

    private void OnHelpBtnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{14312}"), StrDictionary.GetClientDictionaryString("#{14311}"), NGUIText.Alignment.Left);
    }

    private void OnFreeBtnClick()
    {
        UIManager.ShowUI(UIInfo.BackPackUI, (b, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.ET_OpenBagUI, (int)EAddItemType.EAIT_MoneyTree, "");
        });

        m_Type = 0;
        // Activity 1 with Effect_02 is the free-button state, and Activity 2 with Effect_03 is the
        // get-button state.
        m_Anima.SetInteger("Activity", 1);
        m_Anima.transform.Find("Effect_01").gameObject.SetActive(false);
        m_Anima.transform.Find("Effect_02").gameObject.SetActive(true);
        m_Anima.transform.Find("Effect_03").gameObject.SetActive(false);

        AddAndProcessCoroutine(TiemTick());
    }

    private void OnGetBtnClick()
    {
        UIManager.ShowUI(UIInfo.BackPackUI, (b, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.ET_OpenBagUI, (int)EAddItemType.EAIT_MoneyTree, "");
        });

        m_Type = 1;
        m_Anima.SetInteger("Activity", 2);
        m_Anima.transform.Find("Effect_01").gameObject.SetActive(false);
        m_Anima.transform.Find("Effect_02").gameObject.SetActive(false);
        m_Anima.transform.Find("Effect_03").gameObject.SetActive(true);
        AddAndProcessCoroutine(TiemTick());

    }

    private IEnumerator TiemTick()
    {
        // nowy starts at 0, so any strong first sample counts: lasty 0 and nowy 0.7 fall into
        // neither same-sign branch.
        float nowy = 0;
        float lasty = 0;
        count = 0;
        int countdown = 3;
        while (countdown > 0)
        {
            yield return new WaitForSeconds(1);
            countdown--;
        }

        if (countdown == 0)
        {
            // Five samples are taken one second apart.
            countdown = 5;
            while (countdown > 0)
            {
                lasty = nowy;
                nowy = Input.acceleration.y;
                // A sample counts only when its magnitude exceeds 0.5 and its sign differs from
                // the previous sample: 0.7 then -0.6 counts, while -0.7 then -0.8 does not.
                if (nowy > 0.5f || nowy < -0.5f)
                {
                    if (lasty < 0 && nowy < 0)
                    {

                    }
                    else if (lasty > 0 && nowy > 0)
                    {

                    }
                    else
                    {
                        count++;
                    }
                }
                yield return new WaitForSeconds(1);
                countdown--;
            }
        }

        // After sampling, the animator returns to Activity 0 with Effect_01 and the OK button
        // appears.
        m_OKBtn.SetActive(true);
        m_Anima.SetInteger("Activity", 0);
        m_Anima.transform.Find("Effect_01").gameObject.SetActive(true);
        m_Anima.transform.Find("Effect_02").gameObject.SetActive(false);
        m_Anima.transform.Find("Effect_03").gameObject.SetActive(false);
    }

    private void OnOkBtnClick()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyMoneyTree_Ask obj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyMoneyTree_Ask();
        obj.Type = m_Type;

        NetworkSystem.Instance.SendMessage(obj);
        // Hiding the button after sending means a new free or get session is needed before the
        // next request.
        m_OKBtn.SetActive(false);
    }
}
