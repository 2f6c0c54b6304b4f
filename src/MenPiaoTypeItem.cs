/*
 * A category entry that acts either as a plain selectable tab or, when IsSingle is false, as a
 * header whose arrow turns to show its open state. Awake binds the backgrounds, labels and arrow
 * from the attribute list, and Selected then drives the visuals from that binding. IsSingle should
 * be set before Selected, because the Selected setter reads it to choose which visuals to change.
 */
using System;
using UnityEngine;
using Shark;

 public class MenPiaoTypeItem : ComponentBase
    {
        public GameObject m_selectedBg;
        public GameObject m_unSelectedBg;

        public UILabel m_selectedNameLabel;
        public UILabel m_unSelectedNameLabel;

        public GameObject m_arrow;


        public Tab_ItemCompoundType m_itemCompoundType;


        /// <summary>
        /// Slot 4 holds the arrow, so this attribute list needs at least five entries, one more
        /// than the sub-table entry uses.
        /// </summary>
        void SetAttributes()
        {
            AttributeList script = GetAttrList();
            m_selectedBg = script.m_lstGameObj[0];
            m_unSelectedBg = script.m_lstGameObj[1];

            m_selectedNameLabel = script.m_lstGameObj[2].GetComponent<UILabel>();
            m_unSelectedNameLabel = script.m_lstGameObj[3].GetComponent<UILabel>();

            m_arrow = script.m_lstGameObj[4];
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
            m_arrow = null;
        }


        public int Index { get; set; }

        /// <summary>
        /// The state is kept in a field because in the non-single mode the backgrounds stay fixed
        /// and cannot show it.
        /// </summary>
        bool m_bSelected;

        public bool Selected
        {
            get
            {
                return m_bSelected;
            }
            // For example, with IsSingle false, setting true keeps the unselected background
            // showing and turns the arrow 180 degrees about z. Setting false turns the arrow back
            // to 0.
            set
            {
                m_bSelected = value;
                if (IsSingle)
                {
                    m_selectedBg.SetActive(value);
                    m_unSelectedBg.SetActive(!value);
                }
                else
                {
                    m_selectedBg.SetActive(false);
                    m_unSelectedBg.SetActive(true);
                    if (value)
                    {
                        m_arrow.transform.rotation = Quaternion.Euler(0, 0, 180);
                    }
                    else
                    {
                        m_arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }
               
            }
        }

        /// <summary>
        /// Changing this alone does not refresh the visuals; only the Selected setter reads it.
        /// </summary>
        public bool IsSingle { set; get; }

        public void SetName(string sName)
        {
            m_selectedNameLabel.text = sName;
            m_unSelectedNameLabel.text = sName;
        }
    }
