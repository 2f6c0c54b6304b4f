/*
 * One entry in the type dropdown. InitItem stores a Tab_YuanBaoInvestType row with its ID and
 * shows its cost. A click on the label's parent fires YuanBaoInvestUI_ClicClickGift with that ID
 * for YuanBaoInvestPlusLogic.SelectUpdateInfo.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;

public class YuanBaoPlusSelectTag : MonoBehaviour
{
    public int Index = 10;
    public UILabel m_YuanBaoLabel;

    public Tab_YuanBaoInvestType ShopData;

    public void Awake()
    {
        List<UILabel> list = GetComponent<AttributeList>().m_lstLabel;
        m_YuanBaoLabel = list[0];

        UIEventListener.Get(m_YuanBaoLabel.transform.parent.gameObject).onClick = SelectOnClick;
    }

    public void InitItem(Tab_YuanBaoInvestType vShopInfo, int index)
    {
        Index = index;
        ShopData = vShopInfo;

        // A null row still sets Index but leaves the label text unchanged.
        if (vShopInfo == null)
            return;

        m_YuanBaoLabel.text = ShopData.MoneyConsum.ToString();
    }

    public void SelectOnClick(GameObject vObj)
    {
        CEventManager.Instance.FireEvent(EEventType.YuanBaoInvestUI_ClicClickGift, Index);
        
    }
}
