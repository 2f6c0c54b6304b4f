using System;
using System.Collections.Generic;
using System.Linq;
using Games.Events;

namespace ixlavo.main
{
    /// <summary>
    /// The main side of the hot-update bridge: the update screen of the first scene, and the hooks
    /// through which the hot-update layer takes the engine's frames and the device's events.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Filled in by RunHotFix.Start and the helpers it creates; empty until then.
        /// </summary>
        public static HotfixBridge Hotfix = new HotfixBridge();

        /// <summary>
        /// The update screen of the first scene, set by its own Awake.
        /// </summary>
        public static UpdateUILogic NewUpdateuiLogic;

        /// <summary>
        /// Called once as the application quits: the hooks are dropped, so no frame reaches the
        /// hot-update layer afterwards.
        /// </summary>
        public static void Close()
        {
            Hotfix = new HotfixBridge();
            NewUpdateuiLogic = null;
        }
    }

    /// <summary>
    /// Hooks set by the hot-update layer and called by the main side. A hook that is not set is
    /// skipped by its caller.
    /// </summary>
    public class HotfixBridge
    {
        public Action Update;
        public Action LateUpdate;
        public Action OnApplicationQuit;
        public Action Joystick_Update;
        public Action ResetStickState;
        public Action<GameEvent> ProcessEvent;
        /// <summary>
        /// tag 1 enters power saving, 0 leaves it, 2 leaves it for now from startTime.
        /// </summary>
        public Action<int, float> OnPowerModel;
        public Action<PinchGesture> OnPinchGesture;
        public Action<DragGesture> OnDragGesture;

        /// <summary>
        /// Every type of the hot-update assembly, the one that holds RunHotFix.
        /// </summary>
        public List<Type> GetHotfixTypes()
        {
            return typeof(ixlavo.hotfix.RunHotFix).Assembly.GetTypes().ToList();
        }
    }
}
