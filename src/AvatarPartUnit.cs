/*
 * Holds one avatar part's chosen colour slot and colour, seeded either from the skin-part table
 * defaults or from a server part unit. m_LocalSelectIndex keeps the index from the last server
 * update. Callers edit SelectIndex and ColorOpt, ask IsChanged whether the edit differs from that
 * index, and call CleanUp to return to it.
 */
using System.Collections.Generic;
using Shark;


public class AvatarPartUnit
{
    public int AvatarId = 0;
    public int PartId = 0;
    public int SelectIndex = -1;
    /// <summary>
    /// The slot index received in the last UpdateAvatarPartUnit call; only that method sets it, and
    /// CleanUp restores SelectIndex from it.
    /// </summary>
    private int m_LocalSelectIndex = -1;
    public int ColorId = -1;
    private int m_nColor = 0;
    public EColorOptType ColorOpt = EColorOptType.None;

    public bool bIsSelect = false;

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartColor> ColorList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartColor>();

    public int Color
    {
        get { return this.m_nColor; }
        set
        {
            // Every value, zero included, is stored, so SetDefaultColor's Color = 0 clears a
            // previously set colour.
            if (value != m_nColor)
                m_nColor = value;
        }
    }

    public AvatarPartUnit(int nAvatarId, int nPartId)
    {
        AvatarId = nAvatarId;
        SelectIndex = -1;
        PartId = nPartId;
        SetDefaultColor();
    }

    /// <summary>
    /// A part whose DefaultColor is -1 gets colour 0. A missing part row leaves ColorId and Color
    /// untouched; a missing colour row sets ColorId but keeps the old Color.
    /// </summary>
    private void SetDefaultColor()
    {
        Tab_PlayerSkinPart partRule = DataInstance<Tab_PlayerSkinPart>.Instance.GetDataById(PartId);
        if (partRule != null)
        {
            ColorId = partRule.DefaultColor;
            if (ColorId == -1)
            {
                Color = 0;
            }
            else
            {
                Tab_PlayerSkinColor colorRule = DataInstance<Tab_PlayerSkinColor>.Instance.GetDataById(ColorId);
                if (colorRule != null)
                    Color = colorRule.RGB;
            }
        }
    }

    public AvatarPartUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit vAvatarPartUnit)
    {
        UpdateAvatarPartUnit(vAvatarPartUnit);
    }

    public void UpdateAvatarPartUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit vAvatarPartUnit)
    {
        AvatarId = vAvatarPartUnit.AvatarId;
        PartId = vAvatarPartUnit.PartId;
        SelectIndex = vAvatarPartUnit.SelectIndex;
        m_LocalSelectIndex = vAvatarPartUnit.SelectIndex;
        // Assigns the message's list itself, so this unit and the message share one list.
        ColorList = vAvatarPartUnit.Colors;
        ColorOpt = EColorOptType.None;
        //！ 初始化 需要选择颜色===========
        if (SelectIndex != -1)
        {
            // SelectIndex must be a valid index into Colors; -1 falls back to the table default
            // instead.
            ColorId = vAvatarPartUnit.Colors[SelectIndex].ColorId;
            Color = vAvatarPartUnit.Colors[SelectIndex].Color;
        }
        else
        {
            SetDefaultColor();
        }
    }
    /// <summary>
    /// Returns the first slot whose ColorId is -1, or -1 when there is no such slot.
    /// </summary>
    public int GetEmptyColorIndex()
    {
        for (int i = 0; i < ColorList.Count; i++)
        {
            if (ColorList[i].ColorId == -1)
                return i;
        }
        return -1;
    }

    public bool IsChanged()
    {
        if (ColorOpt == EColorOptType.None)
            return false;
        if (ColorOpt == EColorOptType.ColorChanged)
            return true;
        // An index change counts only if SelectIndex now differs from the server index, so moving
        // from 2 to 0 and back to 2 reports no change.
        if (ColorOpt == EColorOptType.IndexChanged)
        {
            if (m_LocalSelectIndex == SelectIndex)
                return false;
            else
                return true;
        }
        return false;
    }

    /// <summary>
    /// Drops the pending edit and takes the colour from the server-side slot, or from the table
    /// default when that slot is -1.
    /// </summary>
    public void CleanUp()
    {
        ColorOpt = EColorOptType.None;
        SelectIndex = m_LocalSelectIndex;
        if (SelectIndex != -1)
        {
            ColorId = ColorList[SelectIndex].ColorId;
            Color = ColorList[SelectIndex].Color;
        }
        else
        {
            SetDefaultColor();
        }
    }
}
