/*
 * Character enums for animation ids, reputation types and MenPai values, each numbered from 0.
 */
namespace Games.GlobeDefine
{
    public static class CharacterDefine
    {
        public enum CharacterAnimId
        {
            Idle = 0,
            RIDE_FLY = 1,
            RIDE_FLY1 = 2,
            FlagPose = 3,
        }

        public enum REPUTATION_TYPE
        {
            REPUTATION_ENEMY = 0,
            REPUTATION_NEUTRAL = 1,
            REPUTATION_FRIEND = 2,
        }

        /// <summary>
        /// Each MenPai_ name aliases an upper-case member, so MenPai_ShenFeng equals SHENFENT_MEN
        /// (1) even though it is declared last.
        /// </summary>
        public enum MenPai
        {
            FEIYUN_MEN = 0,
            MenPai_FeiYun = FEIYUN_MEN,
            SHENFENT_MEN = 1,
            DUANQING_MEN = 2,
            MenPai_DuanQing = DUANQING_MEN,
            MENGWU_MEN = 3,
            MenPai_MengWu = MENGWU_MEN,
            MenPai_ShenFeng = SHENFENT_MEN,
        }
    }
}
