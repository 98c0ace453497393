namespace UIC.AppWindows
{
    /// <summary>
    /// Commands without parameters that a window sends to the panels on its sides.
    /// </summary>
    public enum EUICSimpleCommands
    {
        CycleFocusNext,
        CycleFocusPrev,
        Down,
        GotoLeftPanel,
        RedKey,
        ShowRcNumberToolTip,
        RemoveRcNumberToolTip,
        ShowEqualizerPanel,
        eApplyAudioVisualizationOptions,
        eApplyTimeshift,
        eChannelInfoCommandsClick,
        eEpgDayClick,
        eEqualizerIsActive,
        /// <summary>
        /// The scheduler has at least one task.
        /// </summary>
        eHasTask,
        /// <summary>
        /// The scheduler has no task left.
        /// </summary>
        eNeedDisableBind,
        eSetFocusMenu,
    }
}
