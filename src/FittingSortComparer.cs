/*
 * Orders FittingNode entries for display: nulls last, obtained items before unobtained ones, then
 * by ascending Tab_FittingBase.SortId, with rows missing from the table after those that have one.
 * FittingNode holds an id, an acquisition time where 0 means not obtained, and equipped and
 * selected flags.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;


public class FittingSortComparer : IComparer<FittingNode>
{
    #region IComparer<FittingNode> Members

    /// <summary>
    /// 按照 是否已获取 ,排序id 来进行排序
    /// </summary>
    public int Compare(FittingNode x, FittingNode y)
    {
        if (x == null)
        {
            return 1;
        }

        if (y == null)
        {
            return -1;
 	    }

        // 已获取的排在前面
        if(x.UnGet != y.UnGet)
        {
            if(!x.UnGet)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        // 打比较
         Tab_FittingBase _xFitting = DataInstance<Tab_FittingBase>.Instance.GetDataById(x.Id);
         Tab_FittingBase _yFitting = DataInstance<Tab_FittingBase>.Instance.GetDataById(y.Id);
        
        // When both rows are missing the result is 1 either way.
        if (_xFitting == null || _yFitting == null)
        {
            if (_xFitting != null)
            {
                return -1;
            }

            return 1;
        }

        // Example: SortId 3 against 5 gives -1; equal SortIds give 0.
        if (_xFitting.SortId != _yFitting.SortId)
        {
            if (_xFitting.SortId > _yFitting.SortId)
            {
                return 1;
            }

            return -1;
        }

        return 0;
    }
    #endregion
}


public class FittingNode
{
    public int Id { get; set; }

    public long Time { get; set; }

    public bool IsEquip { get; set; }

    /// <summary>
    /// Derived from Time, so setting Time to 0 marks the node unobtained.
    /// </summary>
    public bool UnGet { get { return Time == 0; } }

    public bool IsSelect { get; set; }

    public FittingNode(int nId, long lTime, bool bIsEquip)
    {
        Id = nId;
        Time = lTime;
        IsEquip = bIsEquip;
    }

    /// <summary>
    /// Copies all four values, including IsSelect, from the given node; a null argument throws.
    /// </summary>
    public void Update(FittingNode vFittingNode)
    {
        Id = vFittingNode.Id;
        Time = vFittingNode.Time;
        IsEquip = vFittingNode.IsEquip;
        IsSelect = vFittingNode.IsSelect;
    }
}
