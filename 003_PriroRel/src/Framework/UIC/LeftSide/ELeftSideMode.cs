namespace UIC.LeftSide
{
    /// <summary>
    /// What the left side of the window (the menu) shows.
    /// </summary>
    public enum ELeftSideMode
    {
        None = 0,
        BottomOpened,
        BottomTemporaryOpened,
        Epg,
        Tvguide,
        Tuner,
        RecordInfo,
        PopupMessageBox,
        InfoAndAbout,
        DlnaAndBrowsers,
        eSchedulerProcessCmdItem,
        eSchedulerChannelItem,
        CHANNEL_INFO__SELECT_RADIO_FORMAT,
    }
}
