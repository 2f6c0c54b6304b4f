namespace Shark
{
    public enum ECopyType
    {
        eCopySceneType_YuanSuShiLian = 0,
        eCopySceneType_XiLianFuBen = 1,
    }
}
