/*
 * A small popup holding the dye entry buttons for a fitting. Awake resolves the buttons and wires
 * the background sprite to close the popup, and Init shows the hair button only when FittingTool
 * reports a hair dye part for the fitting's id.
 */
using Shark;
using UnityEngine;

public class FittingDyePop : ComponentBase
{
    private GameObject BtnDyeCloth;
    private GameObject BtnDyeHair;

    public override void Awake()
    {
        BtnDyeCloth = rootTransform.Find("DyeClothBtn").gameObject;
        BtnDyeHair = rootTransform.Find("DyeHairBtn").gameObject;
        EventDelegate.Add(rootTransform.Find("Sprite").GetComponent<UIButton>().onClick, OnTipClose);
    }

    public override void Dispose()
    {
        BtnDyeCloth = null;
        BtnDyeHair = null;
    }

    public void Init(Tab_FittingBase vFittingBase)
    {
        if (FittingTool.IsHaveDyePart(vFittingBase.Id, EDyeType.Hair))
        {
            BtnDyeHair.SetActive(true);
        }
        else
        {
            BtnDyeHair.SetActive(false);
        }
    }

    public void OnTipClose()
    {
        rootObj.SetActive(false);
    }
}
