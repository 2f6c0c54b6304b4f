/// <summary>
/// Defines a single shop type, SHOP_TYPE_MONEY, whose value is 0.
/// </summary>
public enum SHOP_TYPE
{
    SHOP_TYPE_MONEY = 0,
}
