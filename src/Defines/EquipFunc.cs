/// <summary>
/// Equipment function kinds: five entries numbered 0 to 4.
/// </summary>
public enum EquipFunc
{
    God = 0,
    XiLian = 1,
    QiangHua = 2,
    BaoJiSB = 3,
    BaoShi = 4,
}
