/*
 * Holds dictionary ids as integer constants whose names embed their own values, so SC_909005
 * equals 909005; the ids are not contiguous.
 */
namespace Shark
{
    public static class EClientDictionaryID
    {
        public const int SC_909005 = 909005;
        public const int SC_909011 = 909011;
        public const int SC_909012 = 909012;
        public const int SC_909014 = 909014;
        public const int SC_909209 = 909209;
        public const int SC_909210 = 909210;
        public const int SC_909996 = 909996;
        public const int SC_909997 = 909997;
        public const int SC_909999 = 909999;
    }
}
