/*
 * Shows one score milestone of the festival carnival: its item, the score needed, and whether the
 * reward is locked, claimable or already claimed. InitInfo wires the prefab, stores the row and
 * calls UpdateShopInfo, which the owner can call again to refresh the row. The claim button sends
 * a score-reward request for the row's ID.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class FescarnicalRewardItem : ComponentBase
    {

        private UIItemCtrl m_ItemIcon = null;
        private GameObject m_Lingqu = null;
        private GameObject m_YiLingqu = null;
        private GameObject m_LingQuEff = null;
        private UILabel m_JiFen = null;

        private  Tab_FestivalCarnivalMission vInfo;

        void InitInspector()
        {
            AttributeList vInspectorCache = rootTransform.GetComponent<AttributeList>();

            List<GameObject> vGameObj = vInspectorCache.m_lstGameObj;

            m_ItemIcon = this.CheckAndAddComp<UIItemCtrl>(vGameObj[0]);
            m_ItemIcon.SetQualityEffect(vGameObj[4]);
            m_ItemIcon.SetItemTitle(vGameObj[5]);
            m_ItemIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
            m_ItemIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemIcon.BtnOnClick));
            m_Lingqu = vGameObj[1];
            m_YiLingqu = vGameObj[2];
            m_LingQuEff = vGameObj[3];
    

            List<UILabel> vLables = vInspectorCache.m_lstLabel;
            m_JiFen = vLables[0];

            List<UIButton> vButton = vInspectorCache.m_lstUIButton;
            vButton[0].onClick.Add(new EventDelegate(OnClickLingQuBtn));

        }

        void OnEnable()
        {
        }


        /// <summary>
        /// 改变状态
        /// </summary>
        public void UpdateShopInfo()
        {
            // Returns while InitInspector has not run yet, because the markers are still unset.
            if (m_YiLingqu == null)
                return;
            
            int vScore = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EScoreTmpData);
            // Below ScoreLimit both markers are hidden. At or above it, the bit for the row's ID
            // in the mask mission data decides between claimable and claimed.
            if(vScore >= vInfo.ScoreLimit)
            {
                if (!GetTreasureRecord(vInfo.ID, (int)EMissionDataId.EFestivalMask1131))
                {
                    m_Lingqu.SetActive(false);
                    m_YiLingqu.SetActive(true);
                }
                else
                {
                    m_Lingqu.SetActive(true);
                    // The effect is created only when its holder has no children, so repeated
                    // refreshes keep a single effect.
                    if (m_LingQuEff.transform.childCount == 0)
                    {
                        EffectManager.Instance.CreateEffect( "UIEffect/BG_UI_jierikuanghuan", m_LingQuEff, 0, "BG_FirstEffect");
                    }
                    m_YiLingqu.SetActive(false);
                }
            }
            else
            {
                m_Lingqu.SetActive(false);
                m_YiLingqu.SetActive(false);
            }
        }

        public void InitInfo(Tab_FestivalCarnivalMission Index)
        {
            InitInspector();
            vInfo = Index;
            m_JiFen.text = Index.ScoreLimit.ToString()+StrDictionary.GetClientDictionaryString("#{1671036}");
            CItem vItem = new CItem();
            vItem.ItemShowGetPath = false;
            vItem.ItemId = vInfo.ShowItemId;
            m_ItemIcon.ChangeItem(vItem);
            m_ItemIcon.m_ShowGetPath = false;

            UpdateShopInfo();
        }

        /// <summary>
        /// 领取物品
        /// </summary>
        public void OnClickLingQuBtn()
        {
           GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask vCG_Result = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
           vCG_Result.TimeLimitActivityId = (int)GameCmd.enumTouchPropActivityType.FestivalCarnival;
           vCG_Result.ReqType = (int)GameCmd.EnumFestivalCarnivalGetRewardType.RewardScore;
           vCG_Result.SelectIndex = vInfo.ID;
           NetworkSystem.Instance.SendMessage(vCG_Result);
        }

        public bool GetTreasureRecord(int Index, int Md)
        {
            int Mdata = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)Md);

            // Returns true when bit Index is clear, which UpdateShopInfo treats as not yet
            // claimed. Example: Index 2 with Mdata 4 has the bit set and returns false. C# masks
            // an int shift count to its low five bits, so Index 32 tests bit 0.
            if ((Mdata & (1 << Index))== 0)
                return true;
            else
                return false;
        }
    }
