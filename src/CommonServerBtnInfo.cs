/*
 * Stores a begin and end integer on a component that also runs in edit mode; the setters accept
 * any values without checking them.
 */
using UnityEngine;
using Games.GlobeDefine;

[ExecuteInEditMode]
public class CommonServerBtnInfo : ComponentBase
{
    private int m_begin;

    public int Begin
    {
        get { return this.m_begin; }
        set { this.m_begin = value; }
    }

    private int m_End;

    public int End
    {
        get { return this.m_End; }
        set { this.m_End = value; }
    }

}
