/*
 * Shows one text line of the treasure warehouse record in a single label taken from the prefab's
 * attribute list.
 */
using System.Collections.Generic;
using UnityEngine;
using Games;
using Shark;

/// <summary>
/// 寻宝仓库记录
/// </summary>
public class TreasureWarehouseRecord : ComponentBase
{
    #region Inspector

    /// <summary>
    /// RecordLabel
    /// </summary>
    public UILabel m_RecocdLabel;
    #endregion

    #region 公共方法
    public override void Awake()
    {
        List<UILabel> listObj = GetAttrList().m_lstLabel;
        m_RecocdLabel = listObj[0];
    }

    /// <summary>
    /// Replaces the label text with the given record string.
    /// </summary>
    public void Init(string vLabel)
    {
        m_RecocdLabel.text = vLabel;
    }

    public override void Dispose()
    {
        m_RecocdLabel = null;
    }
    #endregion
}
