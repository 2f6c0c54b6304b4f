/*
 * Drives one selectable level-tier entry in a list, filled either from a copy-scene row through
 * Init or from a card row through InitByCard. Each fill shows a 1-based number and a level limit,
 * and colors the entry and shows the lock depending on whether the player's level meets that
 * limit. A click fires a reset event for the matching list and a select event carrying the level,
 * then marks this entry selected. Only one data field is set per entry; if both are set, the
 * copy-scene row wins on click.
 */
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Mission;
using Games.Item;
/// <summary>
/// 判读ui脚本
/// </summary>
public class MopLinitItem : ComponentBase
{
    UILabel m_NumLabel;
    UILabel m_LevelLabel;
    GameObject m_Select;
    GameObject m_Lock;
    UILabel m_TitleLabel;
    UISprite m_BgIcon;
    GameObject m_DianFeng;
    /// <summary>
    /// Set only by Init; LimiItemBtnOnClick checks it first.
    /// </summary>
    Shark.Tab_CopySceneMoNengFeiXu m_Data;
    /// <summary>
    /// Set only by InitByCard; it is used on click only when m_Data is null.
    /// </summary>
    Shark.Tab_XueShiBaoKu m_CardData;

    public override void Awake()
    {
        InitAttrbutes();
    }
    /// <summary>
    /// 填入初始数据
    /// </summary>
    /// <param name="vData"></param>
    public void Init(int nIndex, Shark.Tab_CopySceneMoNengFeiXu vData)
    {
        m_Data = vData;
        // Converts the zero-based list index to the one-based number shown, so index 0 displays
        // "1".
        nIndex = nIndex + 1;
        m_NumLabel.text = nIndex + "";
        m_LevelLabel.text = vData.LevelLimit + "";

        // The limit is met when it is at or below the player's level; an unmet limit gives red
        // text and shows the lock.
        if (vData.LevelLimit <= GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            m_TitleLabel.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
            m_LevelLabel.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
            m_Lock.SetActive(false);
        }
        else
        {
            m_TitleLabel.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_LevelLabel.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_Lock.SetActive(true);
        }
    }


    /// <summary>
    /// Slot order in the AttributeList must match these indices 0 to 6; the root's own button
    /// triggers selection.
    /// </summary>
    void InitAttrbutes()
    {
        var _gameObjectList = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_NumLabel = _gameObjectList[0].GetComponent<UILabel>();
        m_LevelLabel = _gameObjectList[1].GetComponent<UILabel>();
        m_Select = _gameObjectList[2];
        m_Lock = _gameObjectList[3];
        m_TitleLabel = _gameObjectList[4].GetComponent<UILabel>();
        m_BgIcon = _gameObjectList[5].GetComponent<UISprite>();
        m_DianFeng = _gameObjectList[6];

        rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(LimiItemBtnOnClick));
    }


    /// <summary>
    /// 填入初始数据
    /// </summary>
    /// <param name="mdata"></param>
    public void InitByCard(int nIndex, Shark.Tab_XueShiBaoKu vData)
    {
        m_CardData = vData;
        m_NumLabel.text = nIndex + 1 + "";
        m_LevelLabel.text = m_CardData.LvlLimit + "";
        // Limits above 370 are shown as the amount over 370, with the label shifted and m_DianFeng
        // shown. For example, 375 displays "5"; nothing here hides m_DianFeng again for lower
        // limits.
        if (m_CardData.LvlLimit > 370)
        {
            m_LevelLabel.text = m_CardData.LvlLimit - 370 + "";
            m_LevelLabel.transform.localPosition = new Vector3(55, 0, 0);
            m_DianFeng.gameObject.SetActive(true);
        }
        if (vData.LvlLimit <= GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            m_TitleLabel.color = ixlavo.hotfix.Utils.GetColorByString("e3d589");
            m_LevelLabel.color = ixlavo.hotfix.Utils.GetColorByString("e3d589");
            m_Lock.SetActive(false);
        }
        else
        {
            m_TitleLabel.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_LevelLabel.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_Lock.SetActive(true);
        }
    }

    /// <summary>
    /// The click sound plays even when neither data field is set and no events fire.
    /// </summary>
    public void LimiItemBtnOnClick()
    {
        if (m_Data != null)  //蛇神古庙
        {
            CEventManager.Instance.FireEvent(EEventType.InRelicsMapCilk);   //触发事件,设置其他标签项选中状态为false
            CEventManager.Instance.FireEvent(EEventType.CunSelectItem, m_Data.LevelLimit);//选择一个等级段之后，返回这个等级段字段
            SetSelectTrue();
        }
        else if (m_CardData != null)    //血饰宝库
        {
            CEventManager.Instance.FireEvent(EEventType.InXueShiMapCilk);
            CEventManager.Instance.FireEvent(EEventType.CardSelectItem, m_CardData.LvlLimit);
            SetSelectTrue();
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// 选中状态下：字体展示颜色白色
    /// 非选中状态：lock状态字体颜色为红色，unlock状态为金色
    /// </summary>
    public void SetSelectTrue()
    {
        // Does nothing if the entry is already selected. A locked entry keeps its red text while
        // selected.
        if (!m_Select.activeSelf)
        {
            m_Select.SetActive(true);
            if (!m_Lock.activeSelf)
            {
                m_TitleLabel.color = ixlavo.hotfix.Utils.GetColorByString("FFFFFF");
                m_LevelLabel.color = ixlavo.hotfix.Utils.GetColorByString("FFFFFF");
            }
        }
    }

    /// <summary>
    /// Restores the unlocked gold only for entries that were selected and are not locked.
    /// </summary>
    public void SetSelectFalse()
    {
        if (m_Select.activeSelf)
        {
            m_Select.SetActive(false);
            if (!m_Lock.activeSelf)
            {
                m_TitleLabel.color = ixlavo.hotfix.Utils.GetColorByString("e3d589");
                m_LevelLabel.color = ixlavo.hotfix.Utils.GetColorByString("e3d589");
            }
        }
    }
}
