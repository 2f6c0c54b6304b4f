/*
 * NGUI helpers that collect the direct child GameObjects of a table or grid, plus two list-copy
 * helpers. The scroll-view variant finds the first UITable, or failing that the first UIGrid,
 * under the view and returns its children in sibling order. The copy helpers build a new list
 * holding the same element references.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LantaDor
{
    public class RandyLNGUITools
    {
        /// <summary>
        /// 获取 scrollview下面子控件的 list
        /// </summary>
        /// <param name="scroll_view"></param>
        /// <returns></returns>
        public static List<GameObject> GetScrollViewAllChildObjList(UIScrollView scroll_view)
        {
            object temp = null;
            GameObject go = scroll_view.gameObject;
            if (go.GetComponentInChildren<UITable>() == null &&
                go.GetComponentInChildren<UIGrid>() == null)
            {
                return null;
            }
            else
            {
                temp = go.GetComponentInChildren<UITable>();
                if (temp == null)
                    temp = go.GetComponentInChildren<UIGrid>();
            }
            // 换成 MonoBehaviour 类型是因为你只知道他是 object类型，并不知道他到底是什么具体类型
            List<GameObject> go_list = new List<GameObject>();
            Transform trans = (temp as MonoBehaviour).transform;
            // Only direct children are collected, in sibling order; grandchildren are not
            // included.
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform t = trans.GetChild(i);
                go_list.Add(t.gameObject);
            }
            return go_list;
        }

        /// <summary>
        /// 获取 table 下面所有子控件
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static List<GameObject> GetTableAllChildObjList(UITable table)
        {
            List<GameObject> go_list = new List<GameObject>();
            Transform trans = table.transform;
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform t = trans.GetChild(i);
                go_list.Add(t.gameObject);
            }
            return go_list;
        }

        /// <summary>
        /// 获取 grid下面所有子控件
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public static List<GameObject> GetGridAllChildObjList(UIGrid grid)
        {
            List<GameObject> go_list = new List<GameObject>();
            Transform trans = grid.transform;
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform t = trans.GetChild(i);
                go_list.Add(t.gameObject);
            }
            return go_list;
        }
    }

    public class LantaDorTools
    {

        /// <summary>
        /// List 浅复制， 这样 List 的增减，互相不会影响
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static List<T> GetShallowCopyList<T>(List<T> lst)
        {
            List<T> new_lst = new List<T>();
            int count = lst.Count;
            for (int i = 0; i < count; ++i)
            {
                new_lst.Add(lst[i]);
            }
            return new_lst;
        }

        /// <summary>
        /// List 复制， 这样 List 的增减，互相不会影响
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static List<T> GetDepthCopyList<T>(List<T> lst)
        {
            List<T> new_lst = new List<T>();
            int count = lst.Count;
            for (int i = 0; i < count; ++i)
            {
                new_lst.Add(lst[i]);
            }
            return new_lst;
        }
    }
}
