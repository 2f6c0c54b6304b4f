using System.Collections.Generic;
using UnityEngine;

namespace Shark
{
    /// <summary>
    /// One block on the eagle-eye board: shows a record of the item table in a slot of the board,
    /// remembers whether it was clicked, and shows whether the click was right.
    /// The widget order in the block's AttributeList must match the indices used here.
    /// </summary>
    public class YingYanItem : ComponentBase
    {
        private UIWidget m_Icon;
        private GameObject m_RightMark;
        private GameObject m_WrongMark;

        /// <summary>
        /// The table record shown.
        /// </summary>
        public Tab_YingYanItem TabYingYanItem
        {
            get;
            private set;
        }

        /// <summary>
        /// Size key of the record: width * 1000 + height.
        /// </summary>
        public int Size
        {
            get;
            private set;
        }

        /// <summary>
        /// Set on the first click; a new record clears it.
        /// </summary>
        public bool Clicked
        {
            get;
            set;
        }

        public override void Awake()
        {
            List<GameObject> gameobjList = rootObj.GetComponent<AttributeList>().m_lstGameObj;
            m_Icon = gameobjList[0].GetComponent<UIWidget>();
            m_RightMark = gameobjList[1];
            m_WrongMark = gameobjList[2];
        }

        public override void Dispose()
        {
            m_Icon = null;
            m_RightMark = null;
            m_WrongMark = null;
        }

        public void Init(Tab_YingYanItem vTab)
        {
            if (vTab == null)
            {
                return;
            }
            TabYingYanItem = vTab;
            Size = vTab.Width * 1000 + vTab.Height;
            Clicked = false;
            if (m_Icon != null)
            {
                m_Icon.width = vTab.Width;
                m_Icon.height = vTab.Height;
            }
            m_RightMark.SetActive(false);
            m_WrongMark.SetActive(false);
        }

        public void SetResult(bool bRight)
        {
            m_RightMark.SetActive(bRight);
            m_WrongMark.SetActive(!bRight);
        }
    }
}
