/*
 * Fills and closes a pop-up with one card's details: image, quality frame, name, description,
 * owned count, the star maps that use the card with how many are lit, and the ways to obtain it.
 * Awake binds the widgets and subscribes to global enable and disable events. Those events are
 * filtered by this object's name and add or remove a listener that lets other code close the panel
 * through a mask-click event. Init may be called again on the same instance, since it clears the
 * image and the star map grid before refilling them. Dispose removes all three subscriptions.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Shark;


public class CardTipsPanel : ComponentBase
{
    private UITexture m_cardTex;
    private UISprite m_qualityFrame;
    private UILabel m_nameLabel;
    private UILabel m_processLabel;
    private UILabel m_descriptionLabel;
    private UIScrollView m_scrollView;
    private UIGrid m_grid;
    private GameObject m_prfbItem;

    private UILabel m_ownedCountLabel;

    private GameObject m_GetPathBg;
    private GameObject _GetPathItemObj;
    private UIGrid _PathGrid;
    private UIScrollView _PathScrollView;
    private UILabel m_NoPathLabel;
    
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        SetAttributes();

        // The enable handler is called once with this object's name, alongside the subscriptions
        // to later enable and disable events.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ComponentStartEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ComponentStartEvent_OnDisable, HandleOnDisable);
    }

    private void SetAttributes()
    {
        // Widgets are bound by position in the attribute list, so indices 0 to 14 must match the
        // prefab's order, with 14 being the mask button.
        AttributeList attrList = GetAttrList();
        m_cardTex = attrList.m_lstGameObj[0].GetComponent<UITexture>();
        m_qualityFrame = attrList.m_lstGameObj[1].GetComponent<UISprite>();
        m_nameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_processLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_descriptionLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_scrollView = attrList.m_lstGameObj[5].GetComponent<UIScrollView>();
        m_grid = attrList.m_lstGameObj[6].GetComponent<UIGrid>();
        m_prfbItem = attrList.m_lstGameObj[7];

        m_ownedCountLabel = attrList.m_lstGameObj[8].GetComponent<UILabel>();
        m_GetPathBg = attrList.m_lstGameObj[9];
        _GetPathItemObj = attrList.m_lstGameObj[10];
        _PathGrid = attrList.m_lstGameObj[11].GetComponent<UIGrid>();
        _PathScrollView = attrList.m_lstGameObj[12].GetComponent<UIScrollView>();
        m_NoPathLabel = attrList.m_lstGameObj[13].GetComponent<UILabel>();
        attrList.m_lstGameObj[14].GetComponent<UIButton>().onClick.Add(new EventDelegate(MaskOnClick));
    }

    public void Init(int nCardId, int nStarPictureId = -1)
    {
        // The image is cleared before the lookup, so even an unknown card id leaves no previous
        // image; for an unknown id the rest of the panel keeps its old content.
        m_cardTex.mainTexture = null;

        //数据赋值
        Tab_CardBase cTabBase = DataInstance<Tab_CardBase>.Instance.GetDataById(nCardId);
        if (cTabBase == null)
        {
            return;
        }

        NGUITools.DestroyChildren(m_grid.transform);

        m_nameLabel.text = cTabBase.CardName;
        StringBuilder textPathSB = new StringBuilder();
        textPathSB.Append("Texture/CardGame/Card/").Append(cTabBase.CardImage);
        // The texture is queued through ABManager into m_cardTex, with a path made of
        // Texture/CardGame/Card/ and the table's image name.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(textPathSB.ToString(), m_cardTex, null));
        //品质
        m_qualityFrame.spriteName = CardGameData.m_quanlityResName[cTabBase.Quality];
        //描述
        m_descriptionLabel.text = cTabBase.Tips;

        //获取途径
        textPathSB.Remove(0, textPathSB.Length);
        textPathSB.Append("#{").Append(cTabBase.GetWayStrId).Append("}");

        // The owned count comes from the player's card data and is formatted into a client
        // dictionary string.
        m_ownedCountLabel.text = StrDictionary.GetClientDictionaryString("#{11546}", GameManager.gameManager.PlayerDataPool.CardGameData.GetCardCount(cTabBase.ID));


        int totalNumber = 0;
        int lightenNumber = 0;
        // Entries of -1 in the star map list are skipped and not counted. For a list of 5, -1 and
        // 7 where only 5 is lit, two rows are built and the progress reads 1/2 after the
        // dictionary prefix.
        for (int index = 0; index < cTabBase.StarmapID_List.Count; index++)
        {
            if (cTabBase.StarmapID_List[index] == -1)
                continue;

            totalNumber++;

            GameObject item = NGUITools.AddChild(m_grid.gameObject, m_prfbItem);
            item.SetActive(true);

            Tab_StarmapBase cTabStar = DataInstance<Tab_StarmapBase>.Instance.GetDataById(cTabBase.StarmapID_List[index]);
            UILabel label = item.GetComponent<UILabel>();
            label.text = cTabStar.Name;

            // Lit star maps are colored by their quality, and unlit ones get a fixed color.
            if (GameManager.gameManager.PlayerDataPool.CardGameData.IsLightened(cTabStar.ID))
            {
                lightenNumber++;
                UIManager.Set3rdLevelUILabelColorByQuality(label, cTabStar.Quality);
            }
            else
                UIManager.SetLabelColor(label, "[C4C4C4FF]");
        }

        // Reposition runs immediately, so the scroll view reset that follows sees the final
        // layout.
        m_grid.Reposition();
        m_scrollView.ResetPosition();

        textPathSB.Remove(0, textPathSB.Length);
        textPathSB.Append(StrDictionary.GetClientDictionaryString("#{1667000}")).Append(lightenNumber).Append("/").Append(totalNumber);
        m_processLabel.text = textPathSB.ToString();

        textPathSB = null;

        // The star picture id is passed on to each path item, and the default of -1 is passed
        // unchanged.
        InitGetPathList(cTabBase,nStarPictureId);
    }

    private void InitGetPathList(Tab_CardBase vCardBase,int nStartPictureId)
    {
        // The path record is keyed by the card's GetWayStrId; with no record the path area is left
        // as it was.
        Tab_GetPathInfo tabGetPathList = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(vCardBase.GetWayStrId);
        if (tabGetPathList == null)
        {
            return;
        }

        // A NoPathID of -1 means paths are listed; any other value hides the path background and
        // shows that id's dictionary text in the no-path label.
        if (tabGetPathList.NoPathID == -1)
        {
            m_NoPathLabel.gameObject.SetActive(false);
            m_GetPathBg.SetActive(true);
            List<int> pathIdList = PopTipItem.GetPathIdList(tabGetPathList.GetPathInfoIDList);
            // With an empty id list the path grid is neither cleared nor repositioned. A missing
            // path record returns from the method at once, so items built before it stay and the
            // grid is not repositioned.
            if (pathIdList.Count > 0)
            {
                NGUITools.DestroyChildren(_PathGrid.transform);
                for (int i = 0; i < pathIdList.Count; i++)
                {
                    Tab_GetPathBase pathBase = DataInstance<Tab_GetPathBase>.Instance.GetDataById(pathIdList[i]);
                    if (pathBase == null)
                    {
                        return;
                    }
                    GameObject getPathItemObj = NGUITools.AddChild(_PathGrid.gameObject, _GetPathItemObj);
                    GetPathItem getPathItem = CheckAndAddComp<GetPathItem>(getPathItemObj);
                    // Each item also receives its index in the list.
                    getPathItem.InitItem(pathBase, nStartPictureId,i);
                }
                _PathGrid.Reposition();
                _PathScrollView.ResetPosition();
            }

        }
        else
        {
            m_NoPathLabel.gameObject.SetActive(true);
            m_GetPathBg.SetActive(false);
            m_NoPathLabel.text=StrDictionary.GetClientDictionaryString("#{"+tabGetPathList.NoPathID+"}");
        }
        

      

    }

    /// <summary>
    /// 处理事件
    /// </summary>
    private void HandleOnEnable(string str)
    {
        // Only events that name this object add the mask-click listener.
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.RegisterEvent(EEventType.UI_CardGame_CardTipsPanel_MaskOnClick, MaskOnClick);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.UnRegisterEvent(EEventType.UI_CardGame_CardTipsPanel_MaskOnClick, MaskOnClick);
    }

    public void MaskOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The texture is cleared before the close animation starts.
        m_cardTex.mainTexture = null;

        // Once the animation finishes, the root is deactivated rather than destroyed, so the panel
        // can be shown again and refilled by Init.
        UIAnimationUtil.CommonCloseUI(rootObj, CardTipsPanelCloseFinished);
    }

    void CardTipsPanelCloseFinished()
    {
        rootObj.SetActive(false);
    }

    /// <summary>
    /// 释放消亡
    /// </summary>
    public override void Dispose()
    {
        // The disable handler is called with this object's name before both global subscriptions
        // are dropped.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ComponentStartEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ComponentStartEvent_OnDisable, HandleOnDisable);
    }
}
