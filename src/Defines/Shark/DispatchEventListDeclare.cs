/*
 * Nests four single-member wing enums, each valued 0, reached as
 * DispatchEventListDeclare.<EnumName>.
 */
namespace Shark
{
    public static class DispatchEventListDeclare
    {
        public enum WING_PRACTISE_RET_TYPE
        {
            eEvent_Practise = 0,
        }

        public enum WING_PRACTISE_RET_RESULT
        {
            eEvent_Success = 0,
        }

        /// <summary>
        /// Reuses the member name eEvent_Success from WING_PRACTISE_RET_RESULT, but the two types
        /// do not convert implicitly.
        /// </summary>
        public enum WING_CHANGE_RET_RESULT
        {
            eEvent_Success = 0,
        }

        public enum WING_CHANGE_RET_TYPE
        {
            eEvent_Change = 0,
        }
    }
}
