/*
 * A dropdown entry like YuanBaoPlusSelectTag, but built on ComponentBase: it reads its label
 * through rootObj and fires YuanBaoInvestUI_ClicClickGift with the stored type ID when clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;
using Games.GlobeDefine;

public class YuanBaoSelectTag : ComponentBase
{

    public int Index = 1;
    public UILabel m_YuanBaoLabel;

    public Tab_YuanBaoInvestType ShopData;

    public override void Awake()
    {

        List<UILabel> list = rootObj.GetComponent<AttributeList>().m_lstLabel;
        m_YuanBaoLabel = list[0];
        UIEventListener.Get(m_YuanBaoLabel.transform.parent.gameObject).onClick = SelectOnClick;
    }

    public void InitItem(Tab_YuanBaoInvestType vShopInfo, int index)
    {
        // Repeats Awake's label lookup and click binding so InitItem also works when called before
        // Awake; assigning onClick replaces the earlier handler rather than adding a second one.
        List<UILabel> list = rootObj.GetComponent<AttributeList>().m_lstLabel;
        m_YuanBaoLabel = list[0];
        UIEventListener.Get(m_YuanBaoLabel.transform.parent.gameObject).onClick = SelectOnClick;

        Index = index;
        ShopData = vShopInfo;
        if (vShopInfo == null)
            return;

        m_YuanBaoLabel.text = ShopData.MoneyConsum.ToString();
    }

    public void SelectOnClick(GameObject vObj)
    {
        CEventManager.Instance.FireEvent(EEventType.YuanBaoInvestUI_ClicClickGift, Index);
    }
}
