/*
 * Activity type constants; only Guild_War, value 0, is defined.
 */
namespace Shark
{
    public static class eActivityType
    {
        public const int Guild_War = 0;
    }
}
