namespace Shark
{
    /// <summary>
    /// Lists two fitting view states: Fitting 0 and Dye 1.
    /// </summary>
    public enum EFittingViewStatus
    {
        Fitting = 0,
        Dye = 1,
    }
}
