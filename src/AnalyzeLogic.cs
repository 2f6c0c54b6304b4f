/*
 * Base for one strengthening-analysis entry; the subclasses here fill DataList, Name and Icon and
 * override the rate, combat-power and done checks, whose defaults are empty, 0 and false.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class AnalyzeLogic
{
    public string Name { get; set; }

    public string Icon { get; set; }

    public int CurRate { get; set; }

    public bool IsFull { get; set; }

    /// <summary>
    /// Reads the row that the last GetCurRate chose, so CurStrengthenBaseData must be set first.
    /// </summary>
    public int LogicID
    {
        get { return CurStrengthenBaseData.UseLogic; }
    }

    public Tab_StrengthenBase CurStrengthenBaseData { get; set; }

    public List<Tab_StrengthenBase> DataList { get; set; }

    public virtual string GetCurRate()
    {
        return string.Empty;
    }

    public virtual int GetCombatPower()
    {
        return 0;
    }

    public virtual bool IsDone()
    {
        return false;
    }

    public class AnalyzeSortCompare : IComparer<Tab_StrengthenBase>
    {
        public int Compare(Tab_StrengthenBase x, Tab_StrengthenBase y)
        {
            return x.ID - y.ID;
        }
    }
}
