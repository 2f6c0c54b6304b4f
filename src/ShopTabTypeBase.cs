/*
 * Base for shop tab components; SetParent stores the owning ShopTabLogic.
 */
using Games.GlobeDefine;

/// <summary>
/// 说明：商店--各Tab页面的父类
/// </summary>

public class ShopTabTypeBase : ComponentBase
{
    protected ShopTabLogic m_parentPanel;

    public void SetParent(ShopTabLogic parentPanel)
    {
        m_parentPanel = parentPanel;
    }
}
