using UnityEngine;

/// <summary>
/// The content of a long scrolled list that holds only a few rows: its children. UIWrapContentHelper
/// places them itemSize apart and hands each the item it shows as the view scrolls.
/// </summary>
public class UICustomWrapContent : MonoBehaviour
{
    /// <summary>
    /// Distance between two rows along the scrolling direction.
    /// </summary>
    public int itemSize = 100;
}
