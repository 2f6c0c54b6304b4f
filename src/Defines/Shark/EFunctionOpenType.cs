/*
 * Holds function-open ids as integer constants 0 to 7 rather than enum members, so they compare
 * directly with int values without casts.
 */
namespace Shark
{
    public static class EFunctionOpenType
    {
        public const int EFunctionOpen_StudyWuGong = 0;
        public const int EFunctionOpen_StudyQuanZhang = 1;
        public const int EFunctionOpen_StudyDianXue = 2;
        public const int EFunctionOpen_MiJi = 3;
        public const int EFunctionOpen_NeiGuan = 4;
        public const int EFunctionOpen_StarSoulSkillFW = 5;
        public const int EFunctionOpen_PetThew = 6;
        public const int CollectPet = 7;
    }
}
