/*
 * Sets up one tab for a table entry through Init(Id, Stage). Init pulls references from the
 * attribute list by fixed index, wires three buttons, and loads the Tab_TianDaoShengYuan row for
 * Id. It then hides one sprite per ranked player, may attach an effect, and picks the visible
 * label group and not-open marker from Stage. The rank and drop buttons open another UI and then
 * fire an event carrying vIndex. The main button fires SMDTianDaoShengYuanAddUI.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;

public class TianDaoShengYuanTag : ComponentBase
{
    /// <summary>
    /// Five sprites. Sprite i is hidden when the ranking for this entry holds more than i players.
    /// </summary>
    public List<GameObject> m_Sprite;

    public GameObject m_NoOpen;

    public GameObject m_Label_One;

    public GameObject m_Label_Two;

    public GameObject m_Label_Three;

    public UILabel m_Label_One_1;

    public UILabel m_Label_Two_1;
    public UILabel m_Label_Two_2;

    public UILabel m_Label_Three_1;
    public UILabel m_Label_Three_2;

    //选中时Bg
    public GameObject m_ActiveBg;

    public UISprite m_SpriteName;
    public UILabel m_TagName;

    /// <summary>
    /// Set to the Id passed to Init and sent with every event. The rank panel reads it as a 1-based
    /// index.
    /// </summary>
    public int vIndex;

    public bool IsCanOpen;

    public GameObject m_Bg;

    /// <summary>
    /// Holds the Stage passed to Init.
    /// </summary>
    public int nStage;

    public void Init(int Id, int Stage)
    {
        // Calls Start directly to schedule the delayed press-scale change on the background.
        this.Start();
        AttributeList group = this.GetAttrList();
        m_Sprite = new List<GameObject>();
        m_Sprite.Add(group.m_lstGameObj[0]);
        m_Sprite.Add(group.m_lstGameObj[1]);
        m_Sprite.Add(group.m_lstGameObj[2]);
        m_Sprite.Add(group.m_lstGameObj[3]);
        m_Sprite.Add(group.m_lstGameObj[4]);
        m_NoOpen = group.m_lstGameObj[5];
        m_Label_One = group.m_lstGameObj[6];
        m_Label_Two = group.m_lstGameObj[7];
        m_Label_Three = group.m_lstGameObj[8];
        m_Label_One_1 = group.m_lstGameObj[9].GetComponent<UILabel>();
        m_Label_Two_1 = group.m_lstGameObj[10].GetComponent<UILabel>();
        m_Label_Two_2 = group.m_lstGameObj[11].GetComponent<UILabel>();
        m_Label_Three_1 = group.m_lstGameObj[12].GetComponent<UILabel>();
        m_Label_Three_2 = group.m_lstGameObj[13].GetComponent<UILabel>();
        m_ActiveBg = group.m_lstGameObj[14];
        m_SpriteName = group.m_lstGameObj[15].GetComponent<UISprite>();
        m_TagName = group.m_lstGameObj[16].GetComponent<UILabel>();
        m_Bg = group.m_lstGameObj[17];
        // Each button is cleared before its handler is added, so repeated Init calls don't stack
        // handlers.
        group.m_lstUIButton[0].onClick.Clear();
        group.m_lstUIButton[1].onClick.Clear();
        group.m_lstUIButton[2].onClick.Clear();
        group.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickBtn));
        group.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickRank));
        group.m_lstUIButton[2].onClick.Add(new EventDelegate(OnClickDrop));
        nStage = Stage;
        // These fields are set before the null check, so the buttons still send the right index
        // when the table row is missing.
        IsCanOpen = true;
        vIndex = Id;
        Tab_TianDaoShengYuan Info = Shark.DataInstance<Tab_TianDaoShengYuan>.Instance.GetDataById(Id);
        if (Info == null)
        {
            // With no table row, the sprites, effect, selection background and labels are left
            // unchanged.
            return;
        }
        m_SpriteName.spriteName = Info.Sprite;
        m_TagName.text = Info.Name;
        // Uses the same Id-1 index into the ranking list as the rank panel.
        int Count = GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank[Id - 1].PlayerGuid.Count;
        for (int i = 0; i < Count; i++)
        {
            m_Sprite[i].SetActive(false);
        }
        // The effect name is built from the count, so 2 players gives "UIEffect/BG_ui_TDSY_02". A
        // count of 0 or more than 4 creates no effect.
        if (Count <= 4 && Count >= 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/" + "BG_ui_TDSY_0" + Count, m_SpriteName.gameObject, 0, "BG_FirstEffect");
        }
        // The selection background stays hidden until SetActiveBg(true) is called.
        m_ActiveBg.SetActive(false);
        // Stages 1 and 2 show label group one. Stages 3 and 6 add the not-open marker to group
        // one. Stage 4 shows group two with LabelList[0] and [2]. Stage 5 shows the marker plus
        // group three with LabelList[0] and [1]. Any other stage leaves visibility untouched.
        switch (Stage)
        {
            case 1:
                m_NoOpen.SetActive(false);
                m_Label_One.SetActive(true);
                m_Label_Two.SetActive(false);
                m_Label_Three.SetActive(false);
                m_Label_One_1.text = Info.LabelList[0];
                break;
            case 2:
                m_NoOpen.SetActive(false);
                m_Label_One.SetActive(true);
                m_Label_Two.SetActive(false);
                m_Label_Three.SetActive(false);
                m_Label_One_1.text = Info.LabelList[0];
                break;
            case 3://不开启
                m_NoOpen.SetActive(true);
                m_Label_One.SetActive(true);
                m_Label_Two.SetActive(false);
                m_Label_Three.SetActive(false);
                m_Label_One_1.text = Info.LabelList[0];
                break;
            case 4:
                m_NoOpen.SetActive(false);
                m_Label_One.SetActive(false);
                m_Label_Two.SetActive(true);
                m_Label_Three.SetActive(false);
                m_Label_Two_1.text = Info.LabelList[0];
                m_Label_Two_2.text = Info.LabelList[2];
                break;
            case 5:
                m_NoOpen.SetActive(true);
                m_Label_One.SetActive(false);
                m_Label_Two.SetActive(false);
                m_Label_Three.SetActive(true);
                m_Label_Three_1.text = Info.LabelList[0];
                m_Label_Three_2.text = Info.LabelList[1];
                break;
            case 6:
                m_NoOpen.SetActive(true);
                m_Label_One.SetActive(true);
                m_Label_Two.SetActive(false);
                m_Label_Three.SetActive(false);
                m_Label_One_1.text = Info.LabelList[0];
                break;
        }
        // For row ID 1, stage 3 is overridden with the stage-4 layout: no marker and two labels.
        if (Info.ID == 1)
        {
            if (Stage == 3)
            {
                m_NoOpen.SetActive(false);
                m_Label_One.SetActive(false);
                m_Label_Two.SetActive(true);
                m_Label_Three.SetActive(false);
                m_Label_Two_1.text = Info.LabelList[0];
                m_Label_Two_2.text = Info.LabelList[2];
            }
        }
    }

    public void Start()
    {
        StartCoroutineManager.inst.StartCoroutine(DelayToShow());
    }

    System.Collections.IEnumerator DelayToShow()
    {
        // After 0.3 seconds, the background's pressed scale becomes 0.96 on each axis.
        yield return new UnityEngine.WaitForSeconds(0.3f);
        m_Bg.GetComponent<UIButtonScale>().pressed = new Vector3(0.96f, 0.96f, 0.96f);
    }

    public void OnClickRank()
    {
        // The event is fired from the ShowUI callback, so it goes out after the rank panel is
        // shown. The rank panel's Init is subscribed to this event.
        UIManager.ShowUI(UIInfo.TianDaoShengYuanRankInfo, (bool bSync, object[] vParam) =>
        {
            CEventManager.Instance.FireEvent<int>(EEventType.SMDTianDaoShengYuanRank, vIndex);
        });
    }

    public void OnClickDrop()
    {
        // Same pattern as the rank button, but for the gain UI and the task event.
        UIManager.ShowUI(UIInfo.TianDaoShengYuanGainInfo, (bool bSync, object[] vParam) =>
        {
            CEventManager.Instance.FireEvent<int>(EEventType.SMDTianDaoShengYuanTask, vIndex);
        });
    }

    public void SetActiveBg(bool bFlag)
    {
        m_ActiveBg.SetActive(bFlag);
    }

    public void OnClickBtn()
    {
        CEventManager.Instance.FireEvent<int>(EEventType.SMDTianDaoShengYuanAddUI, vIndex);
    }
}
