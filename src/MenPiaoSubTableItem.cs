/*
 * A list entry with a selected and an unselected background and a matching name label on each.
 * Awake binds these from the attribute list, and Selected and SetName then work only between Awake
 * and Dispose.
 */
using UnityEngine;
using Shark;

 public class MenPiaoSubTableItem : ComponentBase
    {
        public GameObject m_selectedBg;
        public GameObject m_unSelectedBg;

        public UILabel m_selectedNameLabel;
        public UILabel m_unSelectedNameLabel;

        public Tab_CommonItem m_comItem;
        public Tab_ItemCompoundBase m_itemCompoundBase;
        /// <summary>
        /// Reads slots 0 to 3 of the attribute list in a fixed order: the two backgrounds first,
        /// then the objects holding the selected and unselected labels. The list must hold at least
        /// four entries.
        /// </summary>
        void SetAttributes()
        {
            AttributeList script = GetAttrList();
            m_selectedBg = script.m_lstGameObj[0];
            m_unSelectedBg = script.m_lstGameObj[1];

            m_selectedNameLabel = script.m_lstGameObj[2].GetComponent<UILabel>();
            m_unSelectedNameLabel = script.m_lstGameObj[3].GetComponent<UILabel>();
        }



        public override void Awake()
        {
            SetAttributes();
        }

        public override void Dispose()
        {
            m_selectedBg = null;
            m_unSelectedBg = null;
            m_selectedNameLabel = null;
            m_unSelectedNameLabel = null;
        }

        public int ItemId { get; set; }

        /// <summary>
        /// There is no separate field for this state; it is read from the selected background's
        /// active flag. Setting it shows one background and hides the other.
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_selectedBg.activeSelf;
            }
            set
            {
                m_selectedBg.SetActive(value);
                m_unSelectedBg.SetActive(!value);
            }
        }
        /// <summary>
        /// Both labels get the same text, so the name stays the same whichever background is
        /// showing.
        /// </summary>
        public void SetName(string sName)
        {
            m_selectedNameLabel.text = sName;
            m_unSelectedNameLabel.text = sName;
        }
       
    }
