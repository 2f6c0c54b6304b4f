/*
 * Pose buttons and the pages that hold them. PosePage clones its item template under a container
 * and hands each PoseItem a pose row through SetItem. Each item shows the pose's name, icon and
 * lock state, and sends its clicks to the window that set it up: either the pose window or the
 * free-view camera. All items follow one shared pose cooldown. UpdateCD shows a fill mask while
 * the cooldown runs, and Update shrinks the fill each frame and hides the mask when the cooldown
 * ends. OnItemClick sends a play-pose message for an unlocked pose and shows a tip or a message
 * for a locked one.
 */
using System.Collections.Generic;
using Games.Scene;
using UnityEngine;
using Shark;
using Games.GlobeDefine;

public class PoseItem : ComponentBase
{
    public UILabel m_PoseName;
    public UISprite m_PoseIcon;
    public UISprite m_Mask;
    public UISprite m_CDIcon;
    public UISprite m_LockIcon;

    Tab_PoseBase m_PoseBase;
    bool m_bIsLocked;

    /// <summary>
    /// Every item uses this one cooldown id, so all unlocked items show and wait on the same
    /// cooldown.
    /// </summary>
    const int POSE_COOLDOWN_ID = 202;

    CCoolDownData m_CooldownData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.CoolDownData;
        }
    }

    bool m_bIsCD = false;

    const string CANNOT_PLAY_POSE_DICT = "#{5999}";
    PoseUILogic m_PoseUILogic;
    FreeViewCameraLogic m_freeViewCameraLogic;

    public override void Awake()
    {
        // The prefab's attribute list supplies the widgets by position: label 0 is the name, and
        // sprites 0 to 3 are the icon, mask, cooldown icon and lock icon.
        AttributeList atts = GetAttrList();
        m_PoseName = atts.m_lstLabel[0];
        m_PoseIcon = atts.m_lstSprite[0];
        m_Mask = atts.m_lstSprite[1];
        m_CDIcon = atts.m_lstSprite[2];
        m_LockIcon = atts.m_lstSprite[3];
    }

    public override void Dispose()
    {

    }

    public override void Update()
    {
        if (m_bIsCD)
        {
             m_Mask.fillAmount = GetAmount();

             // Once the cooldown is over, the mask is reset and hidden, and the per-frame work
             // stops until UpdateCD starts it again.
             if (m_CooldownData.WhetherOutCd(POSE_COOLDOWN_ID))
             {
                 m_bIsCD = false;
                 m_Mask.fillAmount = 1;
                 m_Mask.gameObject.SetActive(false);
             }
        }
    }

    /// <summary>
    /// obj must be a PoseUILogic or a FreeViewCameraLogic, because any other type fails the cast in
    /// the else branch. Which of the two was given decides the click handler and the locked-pose
    /// path.
    /// </summary>
    public void Init(object obj, Tab_PoseBase vPoseBase)
    {
        if (obj is PoseUILogic)
        {
            m_PoseUILogic = (PoseUILogic)obj;
        }
        else
        {
            m_freeViewCameraLogic = (FreeViewCameraLogic)obj;
        }
        m_PoseBase = vPoseBase;
        m_PoseName.text = vPoseBase.Name;
        m_PoseIcon.spriteName = vPoseBase.IconPath;
        // With no main player, the lock state keeps its earlier value, which is false for a new
        // item.
        if (Singleton<ObjManager>.Instance.MainPlayer != null)
        {
            if (!Singleton<ObjManager>.Instance.MainPlayer.IsPoseUnLock(vPoseBase.Id))
            {
                m_LockIcon.gameObject.SetActive(true);
                m_bIsLocked = true;
            }
            else
            {
                 m_LockIcon.gameObject.SetActive(false);
                 m_bIsLocked = false;
            }
        }
        if (m_PoseUILogic != null)
        {
            UIEventListener.Get(rootObj).onClick = m_PoseUILogic.OnClick;
        }
        else
        {
            UIEventListener.Get(rootObj).onClick = m_freeViewCameraLogic.PoseItemOnClick;
        }
        UpdateCD();
    }

    public void UpdateCD()
    {
        // Locked items never show the cooldown mask.
        if (m_bIsLocked)
        {
            return;
        }

        // This only starts the mask; Update hides it when the cooldown ends.
        if(!m_CooldownData.WhetherOutCd(POSE_COOLDOWN_ID))
        {
            m_bIsCD = true;
            m_Mask.fillAmount = GetAmount();
            m_Mask.gameObject.SetActive(true);
        }
    }

    float GetAmount()
    {
        // Remaining time over total time, so the mask empties as time passes: 3000 left of 10000
        // gives a fill of 0.3.
        return m_CooldownData.GetCdTimeLeft(POSE_COOLDOWN_ID) / (float)m_CooldownData.GetCdTime(POSE_COOLDOWN_ID);
    }

    public void OnItemClick()
    {
        // Only unlocked items get the cooldown message; a locked item goes on to its tip even
        // during a cooldown.
        if (!m_CooldownData.WhetherOutCd(POSE_COOLDOWN_ID) && !m_bIsLocked)
        {
            CEventManager.Instance.FireEvent(EEventType.OnShowMessageFromServer, ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{5998}"));
            return;
        }

        if (m_PoseBase != null)
        {
            if (!m_bIsLocked)
            {
                // With no main player, clicking an unlocked item does nothing.
                if (Singleton<ObjManager>.Instance.MainPlayer != null)
                {
                    if (Singleton<ObjManager>.Instance.MainPlayer.IsCanPlayPose())
                    {
                        GC_DispatchEventList.GC_SearchFriend_Ret.CG_PlayPose ttemp = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PlayPose();
                        ttemp.PoseId = m_PoseBase.Id;
                        Shark.NetworkSystem.Instance.SendMessage(ttemp);

                        // Items set up by the camera logic leave that field null; photo mode
                        // closes its own pose panel.
                        if (m_PoseUILogic != null)
                        {
                            m_PoseUILogic.rootObj.SetActive(false);
                        }
                    }
                    else
                    {
                        CEventManager.Instance.FireEvent(EEventType.OnShowMessageFromServer, StrDictionary.GetClientDictionaryString(CANNOT_PLAY_POSE_DICT));
                        return;
                    }
                }
            }
            else
            {
                // For a locked pose, the pose window shows a tip at this item, while the camera
                // view only shows a message.
                if (m_PoseUILogic != null)
                {
                    m_PoseUILogic.ShowTip(rootTransform.position,m_PoseBase.Id);
                }
                else
                {
                    CEventManager.Instance.FireEvent(EEventType.OnShowMessageFromServer, StrDictionary.GetClientDictionaryString("#{15003}"));
                }
            }
        }
    }
}

public class PosePage : ComponentBase
{
    public int PageIndex
    {
        get;
        set;
    }

    public GameObject m_ItemConatiner;

    public GameObject m_Item;

    List<PoseItem> vItems = new List<PoseItem>();

    PoseUILogic m_PoseUILogic;
    public override void Awake()
    {
        AttributeList atts = GetAttrList();

        m_ItemConatiner = atts.m_lstGameObj[0];
        m_Item = atts.m_lstGameObj[1];
    }

    public void Init(PoseUILogic vPoseUILogic,int nCount)
    {
        // Each call adds nCount more clones to the list and keeps the earlier ones.
        for (int i = 0; i < nCount; i++)
        {
            GameObject obj =  NGUITools.AddChild(m_ItemConatiner, m_Item);
            obj.SetActive(true);
           
            vItems.Add(CheckAndAddComp<PoseItem>(obj));
        }

        // This is set after the loop, so SetItem must be called after Init to pass the window on
        // to the items.
        m_PoseUILogic = vPoseUILogic;
    }


    public void SetItem(int nIndex,Tab_PoseBase vPoseBase)
    {
        // Indices outside the list are ignored.
        if (nIndex >= 0 && nIndex < vItems.Count)
        {
            vItems[nIndex].Init(m_PoseUILogic,vPoseBase);
        }
    }

    public void UpdatePose()
    {
        // Rechecks the shared cooldown on every item, so a cooldown started elsewhere shows on all
        // of them.
        for (int i = 0; i < vItems.Count; i++)
        {
            vItems[i].UpdateCD();
        }
    }
}
