/*
 * Drives the row of fitting type tabs found under the Tab child. Awake attaches a FittingTypeItem
 * to each child, and Init must run after it. Init gives child index i the EFittingType with value
 * i, wires the clicks and highlights the manager's current type. A click highlights the clicked
 * tab, then passes its type to FittingMainLogic.
 */
using UnityEngine;
using Shark;

public class FittingTypeSelect : ComponentBase
{
    GameObject m_TypeGroup;
    FittingMainLogic m_FiitingMainLogic;


    public override void Awake()
    {
        m_TypeGroup = rootTransform.Find("Tab").gameObject;
        for (int i = 0; i < m_TypeGroup.transform.childCount; i++)
        {
            CheckAndAddComp<FittingTypeItem>(m_TypeGroup.transform.GetChild(i).gameObject);
        }
    }

    public void Init(FittingMainLogic vFittingMainLogic)
    {
        m_FiitingMainLogic = vFittingMainLogic;
        for (int i = 0; i < m_TypeGroup.transform.childCount; i++)
        {
            Transform trans = m_TypeGroup.transform.GetChild(i);
            FittingTypeItem vFittingTypeItem = ComponetFactory.Inst.GetComponent<FittingTypeItem>(trans.gameObject);
            if (null != vFittingTypeItem)
            {
                // Child order must follow the enum order, because the sibling index is cast
                // straight to the type.
                vFittingTypeItem.Init((EFittingType)i);
                UIEventListener.Get(vFittingTypeItem.rootObj).onClick = OnTypeItemSelect;
            }
        }

        SetTypeSelect(Singleton<FittingManager>.Instance.CurrentFittingType);
    }

    public void OnTypeItemSelect(GameObject go)
    {
        FittingTypeItem vFittingTypeItem = ComponetFactory.Inst.GetComponent<FittingTypeItem>(go);
        if (null != vFittingTypeItem)
        {
            SetTypeSelect(vFittingTypeItem.FittingType);
            m_FiitingMainLogic.OnTypeSelectClick(vFittingTypeItem.FittingType);
        }
    }

    private void SetTypeSelect(EFittingType eFittingType)
    {
        for (int i = 0; i < m_TypeGroup.transform.childCount; i++)
        {
            Transform trans = m_TypeGroup.transform.GetChild(i);
            FittingTypeItem vFittingTypeItem = ComponetFactory.Inst.GetComponent<FittingTypeItem>(trans.gameObject);
            if (null != vFittingTypeItem)
            {
                // Every tab whose type matches is highlighted, and the rest switch to their normal
                // look.
                vFittingTypeItem.SetItemSelect(vFittingTypeItem.FittingType == eFittingType);
            }
        }
    }
}
