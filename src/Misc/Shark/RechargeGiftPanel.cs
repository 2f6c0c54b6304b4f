using System.Collections.Generic;
using UnityEngine;

namespace Shark
{
    /// <summary>
    /// The top-up gift page of the VIP window: one RechargeGiftTag row per Tab_RechargeGift tier, in
    /// the grid (attribute list object 0) made from the row template (object 1). The rows' claim
    /// states are read again when the server answers a claim (UI_YK_SYNIC_TIME).
    /// </summary>
    public class RechargeGiftPanel : ComponentBase
    {
        private UIGrid m_Grid;
        private GameObject m_TagTemplate;
        private List<RechargeGiftTag> m_Tags = new List<RechargeGiftTag>();

        public override void Awake()
        {
            List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
            m_Grid = lstGameObj[0].GetComponent<UIGrid>();
            m_TagTemplate = lstGameObj[1];
            m_TagTemplate.SetActive(false);

            m_Tags.Clear();
            foreach (Tab_RechargeGift vTab in DataInstance<Tab_RechargeGift>.Instance.GetData().Values)
            {
                GameObject goTag = NGUITools.AddChild(m_Grid.gameObject, m_TagTemplate);
                goTag.SetActive(true);
                RechargeGiftTag tag = CheckAndAddComp<RechargeGiftTag>(goTag);
                tag.Init(vTab);
                m_Tags.Add(tag);
            }
            m_Grid.Reposition();

            CEventManager.Instance.RegisterEvent(EEventType.UI_YK_SYNIC_TIME, RefreshStages);
        }

        public override void Dispose()
        {
            CEventManager.Instance.UnRegisterEvent(EEventType.UI_YK_SYNIC_TIME, RefreshStages);
            m_Tags.Clear();
        }

        private void RefreshStages()
        {
            for (int i = 0; i < m_Tags.Count; i++)
            {
                m_Tags[i].InitStage();
            }
        }
    }
}
