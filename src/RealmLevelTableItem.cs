/*
 * Drives one entry of a level table: a name label, a background sprite, a frame sprite and four
 * effect objects that together show one of three states. LightenEffect shows the lit state,
 * HalfLightenEffect the partly reached state with the small frame, and DarkenEffect the unlit
 * state. Each state also swaps the background sprite between "1" and "2". Four font presets
 * recolour the label, and SetClipRect passes one clip rectangle to the particle materials of all
 * four effects.
 */
using Games.GlobeDefine;
using Games.Item;
using Shark;
using System;
using UnityEngine;

public class RealmLevelTableItem : ComponentBase
{
    public UILabel m_nameLabel;            //名称
    public UISprite m_bg;                  //背景
    public UISprite m_frame;               //框
    public GameObject m_lightenedEffect;    //点亮特效
    public GameObject m_achieveEffect;      //达成特效
    public GameObject m_bigLevelFrameEffect;   //大圆框点亮特效
    public GameObject m_smallLevelFrameEffect; //小圆框点亮
    public eBigLevel BigLevel{ get; set;}
    public eSmallLevel SmallLevel { get; set; }
    public override void Awake()
    {
     
    }

    /// <summary>
    /// 是否大等级
    /// </summary>
    public bool IsBig { get; set; }

    /// <summary>
    /// 设置名称
    /// </summary>
    /// <param name="name">名称字符串</param>
    public void SetName(String name)
    {
        m_nameLabel.text = name;
    }

    /// <summary>
    /// Lit state. With isBigLighten true, the frame shows in big style with its effect and the
    /// small-frame effect hides. With false, the frame object and both frame effects are hidden. In
    /// both cases the lightened and achieve effects show and the background becomes sprite "1".
    /// </summary>
    public void LightenEffect(bool isBigLighten)
    {
        m_lightenedEffect.SetActive(true);
        if (isBigLighten == true)
        {
            ShowBigFrame(true);
        }
        else
        {
            HideOnlyBigFrame();
            HideOnlySmallFrame();
        }
        ShowAchieveEffect(true);
        m_bg.spriteName = "1";
    }

    /// <summary>
    /// 大字高亮
    /// </summary>
    public void BigLevelLightenFont()
    {
        // All four font presets set size 32 and height-resizing overflow and differ only in
        // colour, given as 0–255 RGB values divided by 255.
        m_nameLabel.fontSize = 32;
        m_nameLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        m_nameLabel.color = new Color(253 / 255.0f, 164 / 255.0f, 69 / 255.0f);
    }

    /// <summary>
    /// 大字暗淡
    /// </summary>
    public void BigLevelDarkFont()
    {
        m_nameLabel.fontSize = 32;
        m_nameLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        m_nameLabel.color = new Color(244 / 255.0f, 214 / 255.0f, 176 / 255.0f);
    }

    /// <summary>
    /// 小字高亮
    /// </summary>
    public void SmallLevelLightenFont()
    {
        m_nameLabel.fontSize = 32;
        m_nameLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        m_nameLabel.color = new Color(253 / 255.0f, 215 / 255.0f, 115 / 255.0f);
    }

    /// <summary>
    /// 小字暗淡
    /// </summary>
    public void SmallLevelDarkFont()
    {
        m_nameLabel.fontSize = 32;
        m_nameLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        m_nameLabel.color = new Color(238/255.0f, 231/255.0f, 208/255.0f);
    }

    private void ClearContainerPoints(GameObject container)
    {
        // Destroy only takes effect at the end of the frame, so childCount and the child indices
        // stay fixed during the loop and every child is reached.
        for (int i = 0; i < container.transform.childCount; i++)
        {
            GameObject.Destroy(container.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Partly lit state: the small frame shows with its effect, the big-frame effect hides, the
    /// lightened and achieve effects are off, and the background is sprite "2".
    /// </summary>
    public void HalfLightenEffect()
    {
        ShowSmallFrame(true);
        m_lightenedEffect.SetActive(false);
        ShowAchieveEffect(false);
        m_bg.spriteName = "2";
    }

    /// <summary>
    /// Unlit state: the frame and every effect are hidden and the background returns to sprite "2",
    /// as in HalfLightenEffect.
    /// </summary>
    public void DarkenEffect()
    {
        m_lightenedEffect.SetActive(false);
        ShowAchieveEffect(false);
        HideOnlyBigFrame();
        HideOnlySmallFrame();
        m_bg.spriteName = "2";
    }

    public void ShutDownEffect()
    {

    }

    /// <summary>
    /// The frame sprite switches to the big style even when hiding. The two frame effects are
    /// always set opposite each other, so ShowBigFrame(false) turns the small-frame effect on.
    /// </summary>
    public void ShowBigFrame(bool isShow)
    {
        m_frame.gameObject.SetActive(isShow);
        m_frame.spriteName = "big_level_frame";
        m_bigLevelFrameEffect.SetActive(isShow);
        m_smallLevelFrameEffect.SetActive(!isShow);
    }

    public void HideOnlyBigFrame()
    {
        // Both Hide methods deactivate the shared m_frame object, so either one hides the frame
        // whichever style it currently shows.
        m_frame.gameObject.SetActive(false);
        m_bigLevelFrameEffect.SetActive(false);
    }

    public void HideOnlySmallFrame()
    {
        m_frame.gameObject.SetActive(false);
        m_smallLevelFrameEffect.SetActive(false);
    }

    public void ShowSmallFrame(bool isShow)
    {
        // Unlike ShowBigFrame, the frame object is activated whatever isShow is; only the two
        // effects follow isShow, in opposite directions.
        m_frame.gameObject.SetActive(true);
        m_frame.spriteName = "small_level_frame";
        m_bigLevelFrameEffect.SetActive(!isShow);
        m_smallLevelFrameEffect.SetActive(isShow);
    }

    public void ShowAchieveEffect(bool isShow)
    {
        m_achieveEffect.SetActive(isShow);
    }


    public void SetClipRect(float fStartX,float fStartY,float fEndX,float fEndY)
    {
        SetEffectClipRect(m_lightenedEffect, fStartX, fStartY, fEndX, fEndY);
        SetEffectClipRect(m_achieveEffect, fStartX, fStartY, fEndX, fEndY);
        SetEffectClipRect(m_bigLevelFrameEffect, fStartX, fStartY, fEndX, fEndY);
        SetEffectClipRect(m_smallLevelFrameEffect, fStartX, fStartY, fEndX, fEndY);
    }
    private void SetEffectClipRect(GameObject m_objEffect,float fStartX,float fStartY,float fEndX,float fEndY)
    {
        // GetComponentsInChildren without includeInactive finds only particle systems on active
        // objects, so effects hidden at call time keep their earlier clip values.
        // Renderer.material gives a per-renderer material instance, so the _Min/_Max values affect
        // only this entry's effects.
        var psList = m_objEffect.GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in psList)
        {
            var r = ps.GetComponent<Renderer>();
            if (r != null)
            {
                r.material.SetFloat("_MinX", fStartX);
                r.material.SetFloat("_MinY", fStartY);
                r.material.SetFloat("_MaxX", fEndX);
                r.material.SetFloat("_MaxY", fEndY);
            }
        }
    }

    public override void Dispose()
    {

    }
}
