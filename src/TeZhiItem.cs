/*
 * Drives one slot of the vertical special-skill bar: it shows the item's icon or a plus sign when
 * empty, plus a red point and a quality effect. InitItem sets the slot's state, and UpdateRedPoint
 * and UpdateEffect read that state. Clicking an empty slot opens the skill UI, and clicking a
 * filled slot pops the item tip next to the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ProtoBuf;

using SMDTeZhiItem = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem;
using SMDTeZhiStrengthenData = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData;

public class TeZhiItem : ComponentBase
{

    private UISprite m_Icon = null;                             // 特技的大图标
    private GameObject m_AddIcon = null;                        // 加号按钮
    private GameObject m_RedPoint = null;                       // 红点提示
    private GameObject m_EffectRoot = null;                     // 特效根节点

    private Tab_XingHunItemBase m_Data = null;                  // 特技数据
    private SMDTeZhiItem m_Item = null;                         // 特技数据
    /// <summary>
    /// The component this slot stands for; the empty-slot red point is checked against it.
    /// </summary>
    private int m_Component = 0;

    private AttributeList attrlist;
    private void InitInspector()
    {
        attrlist = rootTransform.GetComponent<AttributeList>();
        if (attrlist == null)
        {
            UnityEngine.Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        List<GameObject> gameObjList = attrlist.m_lstGameObj;
        m_Icon = attrlist.m_lstSprite[0];
        m_AddIcon = gameObjList[0];
        m_RedPoint = gameObjList[1];
        m_EffectRoot = gameObjList[2];

        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(attrlist.m_lstUIButton[0], new EventDelegate.Callback(ItemBtnOnClick));
    }

    public override void Awake()
    {
        InitInspector();
    }

    public override void Dispose()
    {
        m_Icon = null;
        m_AddIcon = null;
        m_RedPoint = null;
        m_EffectRoot = null;

        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrlist.m_lstUIButton[0]);
    }

    //竖条界面使用
    public void InitItem(SMDTeZhiItem vItem,int nComponent)
    {
        m_Item = vItem;
        m_Component = nComponent;

        m_Icon.gameObject.SetActive(false);
        m_AddIcon.SetActive(false);

        if (m_Item == null)
        {
            m_AddIcon.SetActive(true);
        }
        else
        {
            m_Icon.gameObject.SetActive(true);

            m_Data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(vItem.Id);
            if (m_Data == null)
            {
                return;
            }

            m_Icon.spriteName = m_Data.Icon;
        }
        
        UpdateRedPoint();
        UpdateEffect();
    }

    /// <summary>
    /// An empty slot asks XingHunData whether its component has anything to show; a filled slot
    /// checks whether its item can be levelled up.
    /// </summary>
    public void UpdateRedPoint()
    {
        if (m_Item == null)
        {
            bool bIsShow = GameManager.gameManager.PlayerDataPool.XingHunData.CheckTeZhiComponeRedPoint(m_Component);

            m_RedPoint.SetActive(bIsShow);
        }
        else
        {
            bool bIsShow = CheckRedPoint();

            m_RedPoint.SetActive(bIsShow);
        }
    }

    /// <summary>
    /// The level-up row id is Component * 1000 + level. Component 3 at level 7 reads row 3007, with
    /// level 0 when no strengthen data exists. The point shows when the level is below MaxLevel and
    /// TeZhiPoint covers MoneyCost.
    /// </summary>
    private bool CheckRedPoint()
    {
        bool isShow = false;

        int nLevel = 0;
        SMDTeZhiStrengthenData data = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiStrengthenDataByComponent(m_Data.Component);
        if (data == null)
        {
            nLevel = 0;
        }
        else
        {
            nLevel = data.Level;
        }

        Tab_XingHunTeZhiLevelUp xnLvUp = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById(m_Data.Component * 1000 + nLevel);
        if (xnLvUp == null)
        {
            return false;
        }

        if (nLevel < m_Data.MaxLevel && GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint >= xnLvUp.MoneyCost)
        {
            isShow = true;
        }

        return isShow;
    }

    private void UpdateEffect()
    {
        if (m_Data != null && m_Item != null)
        {
            for (int i = 0; i < m_EffectRoot.transform.childCount; i++)
            {
                m_EffectRoot.transform.GetChild(i).gameObject.SetActive(false);
            }

            // Effect child index is Quality - 2, floored at 0: quality 4 shows child 2, and
            // quality 1 or 2 shows child 0.
            int index = m_Data.Quality - 2;
            if (index < 0)
            {
                index = 0;
            }

            m_EffectRoot.transform.GetChild(index).gameObject.SetActive(true); ;
        }
        else
        {
            for (int i = 0; i < m_EffectRoot.transform.childCount; i++)
            {
                m_EffectRoot.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void ItemBtnOnClick()
    {
        if (m_Item == null)
        {
            UIManager.ShowUI(UIInfo.TeZhiInterfaceUI);
        }
        else
        {
            bool isLeft = true;
            // The slot position is taken into UIRoot local space. A slot right of centre moves the
            // anchor half an icon width left and puts the tip on the right; otherwise it moves
            // right and puts the tip on the left.
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (pos.x > 0)
            {
                pos.x -= (float)m_Icon.width / 2;
                isLeft = false;
            }
            else
            {
                pos.x += (float)m_Icon.width / 2;
            }

            pos.y += (float)m_Icon.height / 2;

            // The item is stored on PlayerDataPool before the tip opens, so the tip can read the
            // full item data from there.
            GameManager.gameManager.PlayerDataPool.TeZhiItem = m_Item;
            PopTip.Instance.ToPopTeZhiEquipTip(m_Data.Id, pos, isLeft,true);
        }
    }
}
