/*
 * Go-to button component: clicking it opens the UI window whose id is held in the integer Type
 * property, which the owner must set beforehand.
 */
using Games.GlobeDefine;
using Games.Item;
using System;
using UnityEngine;

public class RealmGoToTableItem : ComponentBase
{
    public enum eType
    {
        SKILL_LEVEL_UP,        //技能升级
        WING_LEVEL_UP,         //元神升级
        CARD_LIGHTEN,          //天星图点亮
        ROLE_LEVEL_UP,        //角色等级升级
    }

    public override void Awake()
    {
    }


    public void GoToBtnOnClick()
    {
        UIManager.ShowUI(Type);
    }

    /// <summary>
    /// 类型
    /// </summary>
    public int Type { get; set; }
}
