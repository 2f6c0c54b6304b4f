/// <summary>
/// Tattoo sub panel base class. 
/// </summary>
using UnityEngine;

/// <summary>
/// Base for sub-panels that need a reference to their owning TattooPanel. The reference stays null
/// until SetParent is called.
/// </summary>
public class TattoSubPanelBase : ComponentBase
{
    protected TattooPanel m_parentPanel = null;

    public void SetParent(TattooPanel parentPanel)
    {
        m_parentPanel = parentPanel;
    }
}
