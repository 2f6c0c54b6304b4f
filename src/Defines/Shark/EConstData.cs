/*
 * Holds two constants as enum values: ONE_WEEK 7 and MAX_LEVEL 1.
 */
namespace Shark
{
    public enum EConstData
    {
        ONE_WEEK = 7,
        MAX_LEVEL = 1,
    }
}
