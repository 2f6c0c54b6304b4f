/*
 * Integer codes naming player actions: idle, auto-move and test.
 */
using UnityEngine;

namespace ObteLix {
    class PlayerActionType
    {
        public const int ACTION_STAND_IDLE = 0;		//待机
        public const int ACTION_AUTO_MOVE = 1;		//自动走路
        public const int ACTION_TEST_ACTION = 2;	//测试动作
    }
}
