/*
 * Turns a list of ids into the matching Tab_FuLiDaTing rows for display, and remembers the list's
 * last selection. Membership of an activity is tested against the ActivityId of the loaded rows.
 */
using System.Collections.Generic;
using Shark;

public class FuLiDaTingData
{
    public enum LastSelectType
    {
        BindYuanBao,
        Free
    }

    /// <summary>列表上次选择项</summary>
    public FuLiDaTingData.LastSelectType LastSelect = LastSelectType.BindYuanBao;

    /// <summary>功能列表</summary>
    private List<Tab_FuLiDaTing> m_FuLiDataList = new List<Tab_FuLiDaTing>();
    public List<Tab_FuLiDaTing> FuLiDataList { get { return m_FuLiDataList; } }

    //---------------------------------------------------------

    public void FillFuLiDataList(List<int> vList)
    {
        // The list is rebuilt from scratch in input order. Ids with no table row are skipped, and
        // duplicate ids add the same row twice.
        m_FuLiDataList.Clear();
        for (int i = 0; i < vList.Count; i++)
        {
            Tab_FuLiDaTing nData = DataInstance<Tab_FuLiDaTing>.Instance.GetDataById(vList[i]);
            if (nData != null)
            {
                m_FuLiDataList.Add(nData);
            }
        }
    }


    public bool IsFuLiDaTingActivity(int nActivityId)
    {
        // Linear scan over the loaded rows. An empty list always yields false.
        for (int i = 0; i < m_FuLiDataList.Count; i++)
        {
            if (m_FuLiDataList[i].ActivityId == nActivityId)
            {
                return true;
            }
        }

        return false;
    }
}
