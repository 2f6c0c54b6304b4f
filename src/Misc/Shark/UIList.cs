using UnityEngine;

namespace Shark
{
    /// <summary>
    /// A list of items on the screen, and the handlers it calls: one when an item is clicked, one when
    /// an item's contents change.
    /// </summary>
    public class UIList
    {
        public delegate void ListClickDelegate(GameObject item, int nIndex);

        public delegate void ItemChangeDelegate(GameObject item, int nIndex);
    }
}
