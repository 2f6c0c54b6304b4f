/*
 * Shows the details of one achievement in a popup. Awake binds the widgets from the AttributeList
 * on the root object and subscribes to ET_SHOW_ACHV_ITEM_MENU. Each event passes an AchieveParams
 * to Init, which fills the icon, name, description, owner and date from the achievement table row.
 * Both close buttons close the popup. Dispose drops the subscription before it clears the widget
 * fields.
 */
using Shark;
using System;
using UnityEngine;

public class AchvItemClickMenuPanel : ComponentBase
{
    public UISprite m_achvIcon;
    public UILabel m_achvNameLabel;
    public UILabel m_achvContentLabel;
    public UILabel m_ownerLabel;
    public UILabel m_timeLabel;

    public override void Awake()
    {
        this.SetAttributes();
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();

        this.m_achvIcon = null;
        this.m_achvNameLabel = null;
        this.m_achvContentLabel = null;
        this.m_ownerLabel = null;
        this.m_timeLabel = null;
    }

    private void SetAttributes()
    {
        // Slot order in m_lstGameObj is fixed: slots 0 to 4 are the display widgets, and slots 5
        // and 6 are two buttons that both close the popup.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        this.m_achvIcon = attrList.m_lstGameObj[0].GetComponent<UISprite>();
        this.m_achvNameLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        this.m_achvContentLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        this.m_ownerLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        this.m_timeLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        attrList.m_lstGameObj[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(
            this.CloseBtnOnClick)));
        attrList.m_lstGameObj[6].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(
            this.CloseBtnOnClick)));
    }

    public void Init(AchieveParams achvItemData)
    {
        Tab_AchievementBase tabAchvItem = DataInstance<Tab_AchievementBase>.Instance.GetDataById(achvItemData.Id);

        // An unknown Id leaves whatever the previous event displayed.
        if (tabAchvItem == null)
        {
            return;
        }

        UIManager.SetSprite(this.m_achvIcon, tabAchvItem.Icon);
        UIManager.SetLabel(this.m_achvNameLabel, tabAchvItem.Name);
        UIManager.SetLabel(this.m_achvContentLabel, StrDictionary.GetClientDictionaryString("#{" + tabAchvItem.StrDictID + "}"));
        UIManager.SetLabel(this.m_ownerLabel, achvItemData.OwnerName);
        
        // DateTime ticks are 100 ns, so multiplying by 10000 reads AchvedTime as milliseconds
        // counted from DateTime's year-1 origin. No epoch offset is added.
        DateTime nLinuxTime = new DateTime(achvItemData.AchvedTime * 10000L);
        UIManager.SetLabel(this.m_timeLabel, nLinuxTime.ToString("yyyy年MM月dd日"));
    }

    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.AchvItemClickMenuUI);
    }

    private void ShowAchvItemClickMenu(AchieveParams param)
    {
        Init(param);
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<AchieveParams>(EEventType.ET_SHOW_ACHV_ITEM_MENU, ShowAchvItemClickMenu);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<AchieveParams>(EEventType.ET_SHOW_ACHV_ITEM_MENU, ShowAchvItemClickMenu);
    }
}
