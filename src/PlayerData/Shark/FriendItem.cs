/*
 * A row component for the friend screen's lists. Awake binds the row's widgets by list index and
 * hooks the row's click. SetFriendItem copies a FriendUnit's fields into the row's properties and
 * redraws the widgets from them. On a click, the handler first checks whether the row sits under a
 * SendGiftPanelLogic, then updates FriendManager's selection and unread state and fires events for
 * the other panels. Dispose unhooks the click and drops the widget references, so SetFriendItem
 * must not run after it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shark
{
    /// <summary>
    /// One row of the friend screen's lists (friends, recent contacts, blacklist, gift targets),
    /// filled from a FriendUnit. Clicking a row in the gift panel makes that player the gift
    /// target; anywhere else it selects the player and opens the chat with them.
    /// The widget order in the row's AttributeList must match the indices used here.
    /// </summary>
    public class FriendItem : ComponentBase
    {
        private UISprite m_HeadIcon;
        private UISprite m_ProfessionIcon;
        private UILabel m_LevelLabel;
        private UILabel m_NameLabel;
        private GameObject m_SelectIcon;
        private UISprite m_DianFengLvlBg;
        private GameObject m_NoReadMsg;

        /// <summary>
        /// Indexed by MenPai / 10 - 1.
        /// </summary>
        private string[] m_professionIcons = new string[] { "role_01", "role_02", "role_03", "role_04" };

        // Levels above this count as peak levels, shown as the excess on their own badge.
        private const int MAX_NORMAL_LEVEL = 370;

        #region prop
        /// <summary>
        /// These properties are a snapshot taken in SetFriendItem and do not follow later changes
        /// to the unit.
        /// </summary>
        public long Guid
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public int MenPai
        {
            get;
            set;
        }

        public int Level
        {
            get;
            set;
        }

        public int FriendType
        {
            get;
            set;
        }

        public int FriendPoint
        {
            get;
            set;
        }

        public bool IsOnline
        {
            get;
            set;
        }

        public bool IsSelect
        {
            get;
            set;
        }
        #endregion

        public override void Awake()
        {
            AttributeList attribute = rootObj.GetComponent<AttributeList>();
            // The list needs at least seven entries in this exact order; fewer would make the
            // indexing below throw.
            List<GameObject> gameobjList = attribute.m_lstGameObj;
            m_HeadIcon = gameobjList[0].GetComponent<UISprite>();
            m_ProfessionIcon = gameobjList[1].GetComponent<UISprite>();
            m_LevelLabel = gameobjList[2].GetComponent<UILabel>();
            m_NameLabel = gameobjList[3].GetComponent<UILabel>();
            m_SelectIcon = gameobjList[4];
            m_DianFengLvlBg = gameobjList[5].GetComponent<UISprite>();
            m_NoReadMsg = gameobjList[6];

            // The click is hooked on the whole row rather than on a single widget.
            UIEventListener.Get(rootObj).onClick = OnItemClick;
        }

        public override void Dispose()
        {
            // rootObj may already be destroyed when disposal runs, so the click is only unhooked
            // if it still exists.
            if (rootObj != null)
            {
                UIEventListener.Get(rootObj).onClick = null;
            }
            m_HeadIcon = null;
            m_ProfessionIcon = null;
            m_LevelLabel = null;
            m_NameLabel = null;
            m_SelectIcon = null;
            m_DianFengLvlBg = null;
            m_NoReadMsg = null;
        }

        public void SetFriendItem(FriendUnit vFriendUnit)
        {
            if (vFriendUnit == null)
            {
                return;
            }
            Guid = vFriendUnit.Guid;
            Name = vFriendUnit.Name;
            MenPai = vFriendUnit.Menpai;
            Level = vFriendUnit.Level;
            FriendType = vFriendUnit.Type;
            FriendPoint = vFriendUnit.FriendPoint;
            IsOnline = vFriendUnit.IsOnline;
            IsSelect = vFriendUnit.IsSelect;

            // Example: level 375 shows "5" on the DianFengLvl_00 badge, while level 370 shows
            // "370" on the DianFengLvl_01 badge.
            if (Level > MAX_NORMAL_LEVEL)
            {
                m_LevelLabel.text = (Level - MAX_NORMAL_LEVEL).ToString();
                m_DianFengLvlBg.spriteName = "DianFengLvl_00";
            }
            else
            {
                m_LevelLabel.text = Level.ToString();
                m_DianFengLvlBg.spriteName = "DianFengLvl_01";
            }
            m_NameLabel.text = Name;

            // Goes from occupation to role base attributes to character model to find the head
            // picture. A missing row or a -1 id at any step leaves the head sprite as it was.
            Tab_OccupationBase vOccDef = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
            if (null != vOccDef && vOccDef.RoleBaseId != -1)
            {
                Tab_RoleBaseAttr vCharAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vOccDef.RoleBaseId);
                if (null != vCharAttr && vCharAttr.CharModelID != -1)
                {
                    Tab_CharModel vModelData = DataInstance<Tab_CharModel>.Instance.GetDataById(vCharAttr.CharModelID);
                    if (null != vModelData)
                    {
                        m_HeadIcon.spriteName = vModelData.HeadPic;
                    }
                }
            }
            // MenPai 10-19 is the first class icon, 40-49 the fourth.
            int nProfession = MenPai / 10 - 1;
            // Values outside the range leave the icon unchanged; MenPai 5 gives -1 and MenPai 50
            // gives 4.
            if (0 <= nProfession && nProfession < m_professionIcons.Length)
            {
                m_ProfessionIcon.spriteName = m_professionIcons[nProfession];
            }

            // An offline player's head is shown gray.
            GrayUISprite vGrayHead = m_HeadIcon as GrayUISprite;
            // Graying is applied only when the head widget is a GrayUISprite.
            if (vGrayHead != null)
            {
                if (IsOnline)
                {
                    vGrayHead.ClearGray();
                }
                else
                {
                    vGrayHead.SetGray();
                }
            }

            // The marker shows if either the unit's own flag or FriendManager's unread count for
            // this guid says there is something unread.
            m_NoReadMsg.SetActive(vFriendUnit.IsHaveNoReadMsg || GameManager.gameManager.FriendManager.GetNoReadCount(Guid) > 0);
            UpdateIsSelectStatus();
        }

        public void UpdateIsSelectStatus()
        {
            if (m_SelectIcon == null)
            {
                return;
            }
            // SetActive is only called when the state actually changes.
            if (m_SelectIcon.activeSelf != IsSelect)
            {
                m_SelectIcon.SetActive(IsSelect);
            }
        }

        private void OnItemClick(GameObject go)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSoundID.FriendMusic);
            // In the gift panel, a click clears the other rows and the manager's selection, marks
            // this player as the gift target and passes the guid to the panel. It returns before
            // the unread handling, so choosing a gift target leaves the messages unread.
            if (IsInGiftPanel())
            {
                CEventManager.Instance.FireEvent(EEventType.Panel_Send_Gift_Set_UnSelect);
                GameManager.gameManager.FriendManager.SetAllSelectFalse();
                GameManager.gameManager.FriendManager.SetGiftListSelectTrue(Guid);
                IsSelect = true;
                UpdateIsSelectStatus();
                CEventManager.Instance.FireEvent<long>(EEventType.Panel_Send_Gift_Set_CacheGuid, Guid);
                CEventManager.Instance.FireEvent(EEventType.Panel_Send_Gift_Update_Item_Count);
                return;
            }

            // Only one row is selected at a time, and the system notices lose their selection.
            CEventManager.Instance.FireEvent(EEventType.FriendSetListNotSelect);
            CEventManager.Instance.FireEvent(EEventType.FriendSysMsgSetNotSelect);
            GameManager.gameManager.FriendManager.SetAllSelectFalse();
            GameManager.gameManager.FriendManager.SetSelectTure(Guid);
            IsSelect = true;
            UpdateIsSelectStatus();

            // Opening the chat reads the messages, so the unread marks go.
            GameManager.gameManager.FriendManager.ResetNoReadCount(Guid);
            GameManager.gameManager.FriendManager.NoReadMsgList.Remove(Guid);
            GameManager.gameManager.FriendManager.SetNoReadMsgStatus(Guid, false);
            m_NoReadMsg.SetActive(false);

            CEventManager.Instance.FireEvent<long>(EEventType.FriendSelectGuid, Guid);
            CEventManager.Instance.FireEvent(EEventType.FriendShowSendMessagePanel);
            // Passes the row itself so the send-message panel can read the properties copied in
            // SetFriendItem.
            CEventManager.Instance.FireEvent<FriendItem>(EEventType.FriendSendBaseInfoToSendMessPanel, this);
            CEventManager.Instance.FireEvent(EEventType.FriendUpdateMessageList);
        }

        /// <summary>
        /// Whether this row belongs to the gift panel's list of targets.
        /// </summary>
        private bool IsInGiftPanel()
        {
            // Walks up from the row's parent to the root of the hierarchy, asking ComponetFactory
            // at each level for a component registered under SendGiftPanelLogic's type name. This
            // walk runs on every click.
            Transform vParent = rootTransform.parent;
            while (vParent != null)
            {
                if (ComponetFactory.Inst.GetComponent(vParent.gameObject, typeof(SendGiftPanelLogic).Name) != null)
                {
                    return true;
                }
                vParent = vParent.parent;
            }
            return false;
        }
    }
}
