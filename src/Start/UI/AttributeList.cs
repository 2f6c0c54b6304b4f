/*
 * Holds, as public lists, the references a prefab's logic looks up by position, and declares enums
 * for the star soul attribute window whose explicit values are those positions. An enum value
 * becomes a position only once cast to int, and indexing past a list's Count throws, so each list
 * must hold more entries than the largest value used. This class never fills or checks the lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The references a window or item prefab hands to its logic, by slot: objects, buttons, labels,
/// sprites, textures, fonts, animators and curves, in the order the prefab lists them.
/// </summary>
public class AttributeList : MonoBehaviour
{
    // Slot names of the star soul attribute window's lists; each value is the slot.
    public enum T_UI_STARSOUL_ATTR_LSTGAMEOBJ
    {
        /// <summary>
        /// Values run 0 to 25 with no gaps, so the last slot needs m_lstGameObj to hold 26 objects.
        /// </summary>
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_0 = 0,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_1 = 1,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_2 = 2,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_3 = 3,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_4 = 4,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_5 = 5,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_6 = 6,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_7 = 7,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_8 = 8,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_9 = 9,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_10 = 10,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_11 = 11,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_12 = 12,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_13 = 13,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_14 = 14,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_15 = 15,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_16 = 16,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_17 = 17,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_18 = 18,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_19 = 19,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_20 = 20,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_21 = 21,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_22 = 22,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_23 = 23,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_24 = 24,
        T_UI_STARSOUL_ATTR_LSTGAMEOBJ_25 = 25,
    }

    /// <summary>
    /// Two sprite slots, 0 and 1, so m_lstSprite needs at least two entries.
    /// </summary>
    public enum T_UI_STARSOUL_ATTR_LSTSPRITE
    {
        T_UI_STARSOUL_ATTR_LSTSPRITE_0 = 0,
        T_UI_STARSOUL_ATTR_LSTSPRITE_1 = 1,
    }

    /// <summary>
    /// LSTLABEL_11 is 11, so it reads the twelfth entry and needs m_lstLabel.Count of at least 12.
    /// </summary>
    public enum T_UI_STARSOUL_ATTR_LSTLABEL
    {
        T_UI_STARSOUL_ATTR_LSTLABEL_0 = 0,
        T_UI_STARSOUL_ATTR_LSTLABEL_1 = 1,
        T_UI_STARSOUL_ATTR_LSTLABEL_2 = 2,
        T_UI_STARSOUL_ATTR_LSTLABEL_3 = 3,
        T_UI_STARSOUL_ATTR_LSTLABEL_4 = 4,
        T_UI_STARSOUL_ATTR_LSTLABEL_5 = 5,
        T_UI_STARSOUL_ATTR_LSTLABEL_6 = 6,
        T_UI_STARSOUL_ATTR_LSTLABEL_7 = 7,
        T_UI_STARSOUL_ATTR_LSTLABEL_8 = 8,
        T_UI_STARSOUL_ATTR_LSTLABEL_9 = 9,
        T_UI_STARSOUL_ATTR_LSTLABEL_10 = 10,
        T_UI_STARSOUL_ATTR_LSTLABEL_11 = 11,
    }

    /// <summary>
    /// A single slot, 0, the first entry of m_lstTexture.
    /// </summary>
    public enum T_UI_STARSOUL_ATTR_LSTTEXTURE
    {
        T_UI_STARSOUL_ATTR_LSTTEXTURE_0 = 0,
    }

    /// <summary>
    /// Six button slots, 0 through 5, in m_lstUIButton.
    /// </summary>
    public enum T_UI_STARSOUL_ATTR_UIBUTTON
    {
        T_UI_STARSOUL_ATTR_UIBUTTON_0 = 0,
        T_UI_STARSOUL_ATTR_UIBUTTON_1 = 1,
        T_UI_STARSOUL_ATTR_UIBUTTON_2 = 2,
        T_UI_STARSOUL_ATTR_UIBUTTON_3 = 3,
        T_UI_STARSOUL_ATTR_UIBUTTON_4 = 4,
        T_UI_STARSOUL_ATTR_UIBUTTON_5 = 5,
    }

    /// <summary>
    /// Each list is created empty here, so an index read before entries are present throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public List<GameObject> m_lstGameObj = new List<GameObject>();
    public List<UIButton> m_lstUIButton = new List<UIButton>();
    public List<UILabel> m_lstLabel = new List<UILabel>();
    public List<UISprite> m_lstSprite = new List<UISprite>();
    public List<UITexture> m_lstTexture = new List<UITexture>();
    /// <summary>
    /// Two font lists of different types: m_lstFont holds Font objects and m_fonts holds UIFont
    /// objects, each indexed on its own.
    /// </summary>
    public List<Font> m_lstFont = new List<Font>();
    public List<UIFont> m_fonts = new List<UIFont>();
    public List<Animator> m_animators = new List<Animator>();
    public List<AnimationCurve> m_lstAnimCurve = new List<AnimationCurve>();
}
