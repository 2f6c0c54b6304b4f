/*
 * Builds the item operation popup: for a selected item it picks which action buttons to show and
 * binds each button's click handler. Awake resolves the inspector references by fixed list
 * positions and sets the index fields to -1. After that, a caller uses Init for ordinary items and
 * equipment, or InitJuHunBtn for JuHun entries. Init stores the item, the table row and the
 * warehouse indices in fields first, because InitItemLeftBtn reads those fields rather than
 * parameters. For non-equipment, InitItemLeftBtn collects the applicable actions into
 * m_CurLeftBtnList and, by their count, either hands off to a one- or two-button layout or fills
 * the scroll grid through UpdateItemLeftBtn behind a "more" left button.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;
using Games.GlobeDefine;

/// <summary>
/// 公用操作面板的控制逻辑（物品的操作在此控制）:包括 右键 出面板，按【C】出面板
/// </summary>
public partial class ItemButtonLogic : ComponentBase
{
    #region 组件属性

    /// <summary>
    /// 按钮的列表滚动控件, 一组<UIScrollView>
    /// </summary>
    UIScrollView m_BtnScrollView;

    /// <summary>
    /// 按钮列表控件,      一组<UIGrid> 
    /// </summary>
    UIGrid       m_BtnGrid;

    /// <summary>
    /// 按钮的实体控件
    /// </summary>
    GameObject m_ButtonItemObj;

    /// <summary>
    /// 右侧按钮物体
    /// </summary>
    GameObject m_RightBtn;

    /// <summary>
    /// 左侧按钮物体，只做更多的物体
    /// </summary>
    GameObject m_LeftBtn;

    /// <summary>
    /// 向左的箭头
    /// </summary>
    GameObject m_Arrow;

    /// <summary>
    /// Further inspector references, filled from object slots 6 and 7 in InitInspector.
    /// </summary>
    GameObject m_GuildWarehouse;
    GameObject m_LeftRedPoint;

    /// <summary>
    /// Labels filled from label slots 0, 1 and 2 in InitInspector.
    /// </summary>
    UILabel m_ExpireTime;
    UILabel m_MoneyLabel;
    UILabel m_GuildWarehousePoint;

    #endregion

    #region 变量

    /// <summary>
    /// 界面是否打开
    /// </summary>
    bool m_IsOpen;

    /// <summary>
    /// A value of -1 means the panel was not opened from that source; InitItemLeftBtn treats 0 or
    /// more in any of the three warehouse indices as opened from a warehouse.
    /// </summary>
    int m_WarehouseIndex;       //仓库索引
    int m_GuildWarehouseIndex;  //公会仓库索引
    int m_TreasureWarehouseIndex;//聚宝盆索引
    int m_nShenShouUnitId;      //神兽Unitid
    int m_SkillIndex;           //技能书索引
    int m_ShenTongIndex;        //领悟神通的神通索引
    int m_StrId;                //右侧按钮的文字StrID
    string m_Message;           //消息描述
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem m_SelectShenShouItem;     //选择的神兽信息
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit m_SelectBenYuanItem;   //选择的本源信息
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit m_SelectJieYuanItem;   //选择的结缘信息
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit m_SelectXingZhangItem;//选择着的勋章信息
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem m_SelectTeZhiItem;            //选择特质信息

    /// <summary>
    /// Left-side actions for the current item, rebuilt on each InitItemLeftBtn call; the entry
    /// order decides the order of the cloned grid buttons.
    /// </summary>
    List<EItemLeftBtnType> m_CurLeftBtnList;        //左侧按钮
    /// <summary>
    /// Each matching check in InitItemLeftBtn overwrites it, so it ends as the last type added;
    /// e.g. a sellable item stacked 3 gives [Sell, Split] and m_JustOne = Split.
    /// </summary>
    EItemLeftBtnType m_JustOne;                     //当只有两个左侧按钮时，若有一个为出售，则另一个放右侧替换出售按钮
    Games.Item.CItem m_SelectItem;                  //选择的物品
    Tab_ItemButtonLogic m_CommonData;               //抛出物品的解析逻辑
    #endregion

    #region 方法
    /// <summary>
    /// InitAttr runs before InitInspector so defaults exist, and both must finish before Init,
    /// which uses m_BtnScrollView and the button objects.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }
    
    void InitAttr()
    {
        //这些要赋初始值.
        m_WarehouseIndex            = -1;
        m_GuildWarehouseIndex       = -1;
        m_TreasureWarehouseIndex    = -1;
        m_nShenShouUnitId           = -1;
        m_SkillIndex                = -1;
        m_ShenTongIndex             = -1;
        m_StrId                     = -1;
        m_Message                   = string.Empty;
        
        // Created once here and reused; InitItemLeftBtn clears it instead of allocating a new
        // list.
        m_CurLeftBtnList            = new List<EItemLeftBtnType>();
    }

    void InitInspector()
    {
        // References come from fixed positions in the component's attribute lists, so reordering
        // those slots binds the wrong objects.
        AttributeList attrList = base.GetAttrList();
        List<GameObject> objList = attrList.m_lstGameObj;
        List<UISprite> spriteList = attrList.m_lstSprite;
        List<UILabel> labelList = attrList.m_lstLabel;

        // Object slots map in order: scroll view, grid, button template, right button, left
        // button, arrow, then the two further objects; GetComponent returns null if slot 0 or 1
        // lacks that component.
        m_BtnScrollView = objList[ 0].GetComponent<UIScrollView>();
        m_BtnGrid       = objList[ 1].GetComponent<UIGrid>();
        m_ButtonItemObj = objList[ 2];
        m_RightBtn      = objList[ 3];
        m_LeftBtn       = objList[ 4];
        m_Arrow         = objList[ 5];
        m_GuildWarehouse  = objList[ 6];
        m_LeftRedPoint = objList[7];
        m_ExpireTime = labelList[ 0];
        m_MoneyLabel = labelList[ 1];
        m_GuildWarehousePoint = labelList[2];
    }

    /// <summary>
    /// 外部调用
    /// </summary>
    /// <param name="vItem">发起的物体.</param>
    /// <param name="vData">操作栏的表格数据，确定谁发起的事件</param>
    /// <param name="nWareIndex">仓库物品索引</param>
    /// <param name="GuildWareIndex">公会仓库物品索引</param>
    /// <param name="TreasureWarehouseIndex">聚宝盆物品索引</param>
    public void Init(CItem vItem, Tab_ItemButtonLogic vData = null, int nWareIndex = -1, int GuildWareIndex = -1, int TreasureWarehouseIndex = -1)
    {
        // State is stored before any button building because the builders read m_SelectItem,
        // m_CommonData and the index fields.
        m_SelectItem = vItem;
        m_CommonData = vData;
        //不是神兽的情况下.
        m_BtnScrollView.gameObject.SetActive(false);
        m_WarehouseIndex            = nWareIndex;
        m_GuildWarehouseIndex       = GuildWareIndex;
        m_TreasureWarehouseIndex    =  TreasureWarehouseIndex;

        // Equipment and other items use separate button builders; the passed indices are already
        // kept in the fields above.
        if (vItem.IsEquipMent())
        {
            InitEquip(vItem, nWareIndex, GuildWareIndex, TreasureWarehouseIndex);
        }
        else
        {
            InitItem(vItem, vData, nWareIndex, GuildWareIndex, TreasureWarehouseIndex);
        }       
    }

    /// <summary>
    /// 初始化非装备的物体.
    /// </summary>
    /// <param name="nWareIndex"></param>
    /// <param name="vData"></param>
    void InitItem(Games.Item.CItem vItem, Tab_ItemButtonLogic vData, int nWareIndex, int GuildWareIndex, int TreasureWarehouseIndex)
    {
        // The right button is set up before the left one; InitItemLeftBtn takes its inputs from
        // the fields Init set, not from these parameters.
        InitItemRightBtn();
        InitItemLeftBtn();
    }

    void InitEquip(Games.Item.CItem vItem, int nWareIndex, int GuildWareIndex, int TreasureWarehouseIndex)
    {
        //相对装备的情况.
        InitEquipRightBtn();
        InitEquipLeftBtn();
    }

    /// <summary>
    /// 巨魂的情况
    /// </summary>
    /// <param name="vItem"></param>
    /// <param name="vUnit"></param>
    /// <param name="IsEquiped"></param>
    public void InitJuHunBtn(CItem vItem, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit, bool IsEquiped)
    {
        // Unlike Init, there is no table row, and all three warehouse indices are forced to -1, so
        // later checks treat this panel as not opened from any warehouse.
        m_SelectItem = vItem;
        m_CommonData = null;
        //不是神兽的情况下.
        m_BtnScrollView.gameObject.SetActive(false);
        m_WarehouseIndex            = -1;
        m_GuildWarehouseIndex       = -1;
        m_TreasureWarehouseIndex    = -1;

        // Both builders receive IsEquiped, and the right side is built first, as in Init.
        InitJuHunRightBtn(IsEquiped);
        InitJuHunLeftBtn(IsEquiped); 
    }

    /// <summary>
    /// 初始化非装备物品的左侧按钮.
    /// </summary>
    void InitItemLeftBtn()
    {
        // Opened from the warehouse, the guild warehouse or the treasure bowl: no left actions are
        // offered, so the left button is hidden and the grid is left untouched.
        if (m_GuildWarehouseIndex >= 0 || m_WarehouseIndex >= 0 || m_TreasureWarehouseIndex >= 0)
        {
            m_LeftBtn.SetActive(false);
            return;
        }

        // Drops the previous item's actions and destroys the previously cloned grid buttons, so
        // the grid is not filled twice.
        m_CurLeftBtnList.Clear();
        NGUITools.DestroyChildren(m_BtnGrid.transform);
        UILabel lblText;

        // The checks append in a fixed order and each overwrites m_JustOne, so after all checks it
        // holds the last type added.
        if (m_SelectItem.GetCommonItemTab.SellPrice > 0)
        {
            m_JustOne = EItemLeftBtnType.Type_Sell;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_Sell);
        }
        if (m_SelectItem.ItemCount >= 2)
        {
            m_JustOne = EItemLeftBtnType.Type_Split;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_Split);
        }
        if (m_SelectItem.GetCommonItemTab.CanThrow)
        {
            m_JustOne = EItemLeftBtnType.Type_Abandon;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_Abandon);
        }
        if (m_SelectItem.IsCanAuction())
        {
            m_JustOne = EItemLeftBtnType.Type_Auction;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_Auction);
        }
        if (m_SelectItem.GetCommonItemTab.IsCanBatchUse)
        {
            m_JustOne = EItemLeftBtnType.Type_BatchUsed;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_BatchUsed);
        }
        // All three must hold: ClassID 6, compoundable, and bit 30 of the player's FunctionOpen
        // flags set.
        if (m_SelectItem.GetCommonItemTab.ClassID == 6 && m_SelectItem.GetCommonItemTab.CanCompound && Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 30))
        {
            m_JustOne = EItemLeftBtnType.Type_ItemXiangQian;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_ItemXiangQian);
        }
        if (m_SelectItem.GetCommonItemTab.SubClassID == 202)  //泡泡分解气泡，走分解的流程
        {
            m_JustOne = EItemLeftBtnType.Type_QiPaoFenJie;
            m_CurLeftBtnList.Add(EItemLeftBtnType.Type_QiPaoFenJie);
        }
         
        // The left button's first child holds its caption.
        lblText = m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>();

        // Layout by count: none hides the left button, one goes to JustOneLeftBtn, and two go to
        // JustTwoLeftBtn only for table row Id 2. Otherwise the actions go into the grid and the
        // left button becomes the "more" toggle.
        if (m_CurLeftBtnList.Count == 0)
        {
            m_LeftBtn.SetActive(false);
        }
        else if (m_CurLeftBtnList.Count == 1)
        {
            JustOneLeftBtn();            
        }
        else if (m_CurLeftBtnList.Count == 2)
        {
            if (m_CommonData != null && m_CommonData.Id == 2)               //宠物洗炼石可以丢弃，也可以吞噬
            {
                JustTwoLeftBtn();
            }
            else
            {
                // Two actions without row Id 2, e.g. [Sell, Split], both become grid buttons that
                // the left button reveals.
                UpdateItemLeftBtn();

                m_LeftBtn.SetActive(true);
                m_Arrow.SetActive(true);
                // String 1662126 becomes the left button's caption, and a click then runs
                // MoreBtnonClick.
                lblText.text = StrDictionary.GetSimpleString(1662126);
                UIEventListener.Get(m_LeftBtn).onClick = MoreBtnonClick;
            }
        }
        else
        {
            // Three or more actions always use the grid; for row Id 2, UpdateItemLeftBtn first
            // moves Abandon to the right button.
            UpdateItemLeftBtn();

            m_LeftBtn.SetActive(true);
            m_Arrow.SetActive(true);
            lblText.text = StrDictionary.GetSimpleString(1662126);
            UIEventListener.Get(m_LeftBtn).onClick = MoreBtnonClick;
        }

    }

    /// <summary>
    /// 刷新物品.
    /// </summary>
    private void UpdateItemLeftBtn()
    {
        //只有宠物洗炼石，火系精魂，水系精魂，风系精魂，雷系精魂和水晶需要设置为丢弃
        if (m_CommonData != null && m_CommonData.Id == 2)       // 宠物洗炼石可以丢弃，也可以吞噬
        {
            // With row Id 2, Abandon is taken out of the grid list and bound to the right button
            // instead; e.g. [Sell, Abandon, BatchUsed] leaves Sell and BatchUsed for the grid.
            m_RightBtn.SetActive(true);
            m_CurLeftBtnList.Remove(EItemLeftBtnType.Type_Abandon);
            CommSetBtnEvent(EItemLeftBtnType.Type_Abandon, m_RightBtn);
        }
        GameObject btnClone = null;

        // If moving Abandon emptied the list, the left button is hidden and nothing is cloned.
        if (m_CurLeftBtnList.Count == 0)
        {
            m_LeftBtn.gameObject.SetActive(false);
        }
        else
        {
            // Makes one clone of m_ButtonItemObj per entry, in list order. Each clone gets its
            // caption from StrDictionary on its first child, plus its own click handler; types
            // with no case add no button.
            for (int i = 0; i < m_CurLeftBtnList.Count; i++)
            {
                switch (m_CurLeftBtnList[i])
                {
                    case EItemLeftBtnType.Type_Sell:         //出售
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662127);
                        UIEventListener.Get(btnClone).onClick = SellBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_Split:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662128);
                        UIEventListener.Get(btnClone).onClick = SplitBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_Auction:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662129);
                        UIEventListener.Get(btnClone).onClick = AuctionBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_Abandon:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662130);
                        UIEventListener.Get(btnClone).onClick = AbandonBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_BatchUsed:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662131);
                        UIEventListener.Get(btnClone).onClick = BatchUsedBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_ItemXiangQian:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662132);
                        UIEventListener.Get(btnClone).onClick = BaoSheHeChengBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_JuHunDecompose:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662133);
                        UIEventListener.Get(btnClone).onClick = OnDecomposeJuHunBtnClick;
                        break;
                    // The three compose variants differ only in caption string and all share
                    // OnComposeJuHunBtnClick.
                    case EItemLeftBtnType.Type_JuHunCompose:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662136);
                        UIEventListener.Get(btnClone).onClick = OnComposeJuHunBtnClick;
                        break;
                    case EItemLeftBtnType.Type_JuHunProCompose:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662135);
                        UIEventListener.Get(btnClone).onClick = OnComposeJuHunBtnClick;
                        break;
                    case EItemLeftBtnType.Type_JuHunUnEquip:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662137);
                        UIEventListener.Get(btnClone).onClick = OnUnEquipJuHunBtnClick;
                        break;
                    case EItemLeftBtnType.Type_JuHunSplit:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662138);
                        UIEventListener.Get(btnClone).onClick = OnSplitJuHunBtnClick;
                        break;
                    // Uses the same caption string as Type_JuHunDecompose but its own click
                    // handler.
                    case EItemLeftBtnType.Type_QiPaoFenJie:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662133);
                        UIEventListener.Get(btnClone).onClick = QiPaoFenJieBtnOnClick;
                        break;
                    case EItemLeftBtnType.Type_JuHunShengLingCompose:
                        btnClone = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj);
                        btnClone.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1672082);
                        UIEventListener.Get(btnClone).onClick = OnComposeJuHunBtnClick;
                        break;
                }
            }
        }
    }

    #endregion
}
