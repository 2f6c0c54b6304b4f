/*
 * Shows the reward row for one win-streak count: a first item that is always shown and a second
 * item added on every third streak, both read from the activity bonus row for the player's server
 * level.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;

public class GuildBattleRewardUnit : ComponentBase
{
    private GameObject m_Reward1;
    private GameObject m_Reward2;
    private UIItemCtrl m_itemCtrl1;
    private UIItemCtrl m_itemCtrl2;
    private UILabel m_WSLabel;

    public override void Awake()
    {
        this.InitInspector();
    }

    void InitInspector()
    {
        AttributeList _list = rootTransform.GetComponent<AttributeList>();
        List<GameObject> _lstGameObj = _list.m_lstGameObj;
        List<UILabel> _lstLabel = _list.m_lstLabel;
        List<UISprite> _lstSprite = _list.m_lstSprite;
        List<UITexture> _lstTexture = _list.m_lstTexture;
        List<UIButton> _lstUIButton = _list.m_lstUIButton;

        m_Reward1 = _lstGameObj[0];
        m_Reward2 = _lstGameObj[1];
        m_itemCtrl1 = this.CheckAndAddComp<UIItemCtrl>(_lstGameObj[2]);
        m_itemCtrl2 = this.CheckAndAddComp<UIItemCtrl>(_lstGameObj[3]);
        m_WSLabel = _lstLabel[0];
    }

    public void SetGuildBattleReward(int wsCount)
    {
        // If no bonus row exists for the current server level, the method returns before touching
        // any widget, so the row keeps whatever it showed before.
        Shark.Tab_ActivityBonus bonus = Shark.DataInstance<Shark.Tab_ActivityBonus>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ServerLevel);

        if(bonus == null)
        {
            return;
        }

        //连胜奖励
        m_Reward1.SetActive(true);
        CItem item1 = new CItem();
        item1.ItemId = bonus.ParamList[24];
        item1.ItemCount = 1;
        m_itemCtrl1.ChangeItem(item1);

        //连胜x3阶追加随机奖励
        if (wsCount % 3 == 0)
        {
            // Reached only for multiples of three: a streak of 6 shows both items, a streak of 7
            // only the first.
            m_Reward2.SetActive(true);
            CItem item2 = new CItem();
            item2.ItemId = bonus.ParamList[25];
            item2.ItemCount = 1;
            m_itemCtrl2.ChangeItem(item2);
        }

        // The count sits between two dictionary strings, so a streak of 5 yields the first string,
        // then 5, then the second.
        m_WSLabel.text = StrDictionary.GetClientDictionaryString("#{1663071}") + wsCount + StrDictionary.GetClientDictionaryString("#{1663072}");
    }
}
