namespace Valvadex.Services.Monitor.Enum
{
    /// <summary>
    /// Running appears in none of these groups. Closable is the union of Cancellable (Failed,
    /// Ready) and Finishable (Paused, PausedDisconnected).
    /// </summary>
    public static class RunningMonitorStateExtension
    {
        /// <summary>
        /// 주기존 센서 Pypass 설정하는 초기화 과정에 있는지 여부
        /// </summary>
        public static bool IsInInitializingStage(this RunningMonitorState state)
        {
            // Covers everything before Running. Paused, reconnecting and closing states are
            // excluded.
            return state == RunningMonitorState.Initializing
                   || state == RunningMonitorState.Connecting
                   || state == RunningMonitorState.Ready
                   || state == RunningMonitorState.Failed
                   || state == RunningMonitorState.Starting;
        }

        /// <summary>
        /// 운동 중 센서의 연결이 끊겨 재연결을 시도 중인 상태인지 여부
        /// </summary>
        public static bool IsInReconnectingStage(this RunningMonitorState state)
        {
            return state == RunningMonitorState.PausedDisconnected
                   || state == RunningMonitorState.PausedReconnecting;
        }

        /// <summary>
        /// 운동을 저장 또는 취소하고 센서의 연결을 해제하는 종료 과정에 있는 상태인지 여부
        /// </summary>
        public static bool IsInClosingStage(this RunningMonitorState state)
        {
            return state == RunningMonitorState.Cancelling
                   || state == RunningMonitorState.Finishing;
        }

        /// <summary>
        /// 메인 오버레이 레이아웃의 Visualize 여부
        /// </summary>
        public static bool IsInMainOverlayStage(this RunningMonitorState state)
        {
            // Equals the initializing stage plus the reconnecting stage.
            return state == RunningMonitorState.Initializing
                   || state == RunningMonitorState.Connecting
                   || state == RunningMonitorState.Ready
                   || state == RunningMonitorState.Failed
                   || state == RunningMonitorState.Starting
                   || state == RunningMonitorState.PausedDisconnected
                   || state == RunningMonitorState.PausedReconnecting;
        }

        /// <summary>
        /// 운동을 저장 또는 취소하고 센서의 연결을 해제하는 상태 변환이 가능한 상태인지 여부
        /// </summary>
        public static bool IsClosable(this RunningMonitorState state)
        {
            // PausedReconnecting is not closable, so a reconnect attempt has to settle into
            // another state before the run can end.
            return state == RunningMonitorState.Failed
                   || state == RunningMonitorState.Ready
                   || state == RunningMonitorState.Paused
                   || state == RunningMonitorState.PausedDisconnected;
        }

        /// <summary>
        /// 운동을 취소하고 센서의 연결을 해제하는 상태 변환이 가능한 상태인지 여부
        /// </summary>
        public static bool IsCancellable(this RunningMonitorState state)
        {
            return state == RunningMonitorState.Failed
                   || state == RunningMonitorState.Ready;
        }

        /// <summary>
        /// 운동을 저장하고 센서의 연결을 해제하는 상태 변환이 가능한 상태인지 여부
        /// </summary>
        public static bool IsFinishable(this RunningMonitorState state)
        {
            return state == RunningMonitorState.Paused
                   || state == RunningMonitorState.PausedDisconnected;
        }

        /// <summary>
        /// 메인 활성화 뷰의 버튼이 동작 가능한 상태인지 여부
        /// </summary>
        public static bool IsMainActionEnable(this RunningMonitorState state)
        {
            // Paused is excluded even though it is closable, while PausedDisconnected is included.
            return state == RunningMonitorState.Failed
                   || state == RunningMonitorState.Ready
                   || state == RunningMonitorState.PausedDisconnected;
        }
    }
}
