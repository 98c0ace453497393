namespace UIC.AppWindows
{
    /// <summary>
    /// Commands without parameters that the window passes to its panels; the panel that knows a
    /// command acts on it.
    /// </summary>
    public enum EUICSimpleCommands
    {
        Down,
        CycleFocusPrev,
        CycleFocusNext,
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
        eHasTask,
        eNeedDisableBind,
        eSetFocusMenu,
    }
}
