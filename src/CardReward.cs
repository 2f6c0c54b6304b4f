/*
 * Shows one card reward slot, with its icon, a quality border and a count. Clicking the slot fires
 * OnCardTipsShow with the card id, and the win panel listens for that event to open its tips
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

using Games.LogicObj;

using Games.Item;

public class CardReward : ComponentBase
{
    private void InitInspector()
    {
        // The slot prefab needs at least two sprites, one label and one button in its
        // AttributeList.
        AttributeList Lists = GetAttrList();
        List<GameObject> gameObjectLst = Lists.m_lstGameObj;
        List<UISprite> spriteLst = Lists.m_lstSprite;
        m_Icon = spriteLst[0];
        m_Quality = spriteLst[1];
        List<UILabel> labelList = Lists.m_lstLabel;
        m_Num = labelList[0];
        // The button's click fires the tips event for whatever CardId holds at click time.
        Lists.m_lstUIButton[0].onClick.Add(new EventDelegate(InitCardInfo));
    }
    public override void Dispose()
    {
        m_Icon = null;
        m_Quality = null;
        m_Num = null;
    }
    //显示UI元素
    int CardId = -1;
    UISprite m_Icon;
    UISprite m_Quality;
    UILabel m_Num;
    public void Init(int ItemId,int count)
    {
        // The controls are looked up at the start of every Init, before any field is used.
        InitInspector();
        CardId = ItemId;
        // The item id is looked up as a card. If no card row exists, the slot keeps its prefab
        // look, but CardId is still set.
        Tab_CardBase card = DataInstance<Tab_CardBase>.Instance.GetDataById(ItemId);
        if (card != null)
        {
            m_Icon.spriteName = card.CardIcon;
            // The border sprite name is built from the quality. For example, quality 3 gives
            // "common_border_3".
            m_Quality.spriteName = "common_border_" + card.Quality;
            m_Num.text = count.ToString();
        }
    }

    public void InitCardInfo()
    {
        CEventManager.Instance.FireEvent<int>(EEventType.OnCardTipsShow, CardId);
    }

}
