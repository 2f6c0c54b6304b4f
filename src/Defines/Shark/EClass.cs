namespace Shark
{
    public enum EClass
    {
        ClassItem_JuHun = 0,
        ClassItem_Equip = 1,
        ClassItem_Normal = 2,
    }
}
