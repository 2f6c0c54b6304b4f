/*
 * Shows a part's recommended dye colours as a grid of preset swatches and applies one when it is
 * clicked. Awake attaches an AvatarColorItem to every grid child. Init then maps child i to entry
 * i of the part's RecommendColorIDList and fills in colour, lock state, click handler and
 * selection. A click writes the colour id and a changed flag into the shared AvatarPartUnit, sends
 * colour and cost to FittingDyeLogic, moves the highlight and updates the lock text. Init must run
 * before any click, since the handler relies on the part unit and dye logic it stores.
 */
using UnityEngine;

/// <summary>
/// AvatarRecommend
/// </summary>
public class AvatarRecommendColor : ComponentBase
{
    private GameObject m_RecommendContainer;
    private AvatarPartUnit m_AvatarPartUnit;
    private FittingDyeLogic m_FittingDyeLogic;

    public override void Awake()
    {
        m_RecommendContainer = rootTransform.Find("Grid").gameObject;
        // Adding the item component once here lets Init, ClearSelect and SetSelect fetch it from
        // the factory for each child later.
        for (int i = 0; i < m_RecommendContainer.transform.childCount; i++)
        {
            var item = m_RecommendContainer.transform.GetChild(i);
            CheckAndAddComp<AvatarColorItem>(item.gameObject);
        }
    }

    public override void Dispose()
    {
        m_RecommendContainer = null;
    }

    public void Init(FittingDyeLogic vFittingDyeLogic, AvatarPartUnit vPartUnit)
    {
        // A null part unit leaves the grid and the stored references as they were.
        if (vPartUnit != null)
        {
            m_AvatarPartUnit = vPartUnit;
            m_FittingDyeLogic = vFittingDyeLogic;
            Shark.Tab_PlayerSkinPart Part = Shark.DataInstance<Shark.Tab_PlayerSkinPart>.Instance.GetDataById(vPartUnit.PartId);
            // The lock text is reset with -1 first. It is set again only if a slot below matches
            // the part's current colour.
            m_FittingDyeLogic.SetColorLockText(-1);
            if (Part != null)
            {
                for (int i = 0; i < m_RecommendContainer.transform.childCount; i++)
                {
                    var item = m_RecommendContainer.transform.GetChild(i);
                    AvatarColorItem color = ComponetFactory.Inst.GetComponent<AvatarColorItem>(item.gameObject);
                    if (color == null)
                    {
                        continue;
                    }

                    // Child i shows entry i of the list. An entry of -1, or a child past the
                    // list's end, is hidden. For example, list [12, -1] with four children shows
                    // child 0 with colour 12 and hides children 1 to 3.
                    if (i < Part.RecommendColorIDList.Count)
                    {
                        int nColorId = Part.RecommendColorIDList[i];
                        if (nColorId != -1)
                        {
                            Shark.Tab_PlayerSkinColor vColor = Shark.DataInstance<Shark.Tab_PlayerSkinColor>.Instance.GetDataById(nColorId);
                            if (vColor != null)
                            {
                                color.Id = nColorId;
                                color.rootObj.SetActive(true);
                                color.SetColor(vColor.RGB);
                                color.HideLabel();
                                // The locked state is the inverse of the unlock check for this
                                // colour id.
                                color.SetLock(!FittingTool.CheckColorUnLocked(nColorId));
                                UIEventListener.Get(color.rootObj).onClick = OnRecommendColorClick;
                                // A swatch is highlighted only if its id equals the part's colour
                                // id and that colour was set as a change.
                                if (nColorId == vPartUnit.ColorId && vPartUnit.ColorOpt == EColorOptType.ColorChanged)
                                {
                                    color.SetSelect(true);
                                    m_FittingDyeLogic.SetColorLockText(nColorId);
                                }
                                else
                                {
                                    color.SetSelect(false);
                                }
                            }
                        }
                        else
                        {
                            color.rootObj.SetActive(false);
                        }
                    }
                    else
                    {
                        color.rootObj.SetActive(false);
                    }
                }
            }
        }
    }

    public void ClearSelect()
    {
        for (int i = 0; i < m_RecommendContainer.transform.childCount; i++)
        {
            var item = m_RecommendContainer.transform.GetChild(i);
            AvatarColorItem color = ComponetFactory.Inst.GetComponent<AvatarColorItem>(item.gameObject);
            color.SetSelect(false);
        }
    }

    public void OnRecommendColorClick(GameObject go)
    {
        AvatarColorItem color = ComponetFactory.Inst.GetComponent<AvatarColorItem>(go);
        // The click is ignored if the clicked object has no item, or if Init has not stored a part
        // unit.
        if (color != null && m_AvatarPartUnit != null)
        {
            m_AvatarPartUnit.ColorId = color.Id;
            m_AvatarPartUnit.ColorOpt = EColorOptType.ColorChanged;
            m_FittingDyeLogic.SetPartColor(color.GetColor());
            m_FittingDyeLogic.SetPartCost(color.Id);
            //更新选中的颜色Icon
            SetSelect(m_AvatarPartUnit.ColorId);
            m_FittingDyeLogic.SetColorLockText(color.Id);
            // Finishes by calling ClearColorSavedSelect on the dye logic, after this grid's
            // highlight and the lock text are set.
            m_FittingDyeLogic.ClearColorSavedSelect();
        }
    }

    /// <summary>
    /// Highlights each swatch whose Id equals nColorId and clears the rest. The Ids come from the
    /// last Init.
    /// </summary>
    private void SetSelect(int nColorId)
    {
        for (int i = 0; i < m_RecommendContainer.transform.childCount; i++)
        {
            var item = m_RecommendContainer.transform.GetChild(i);
            AvatarColorItem color = ComponetFactory.Inst.GetComponent<AvatarColorItem>(item.gameObject);
            color.SetSelect(nColorId == color.Id);
        }
    }
}
