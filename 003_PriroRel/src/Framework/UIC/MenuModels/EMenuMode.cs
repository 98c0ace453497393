namespace UIC.MenuModels
{
    /// <summary>
    /// The menu open on the window; eUnknown while none is.
    /// </summary>
    public enum EMenuMode
    {
        eUnknown = 0,
        eTvChannelsPanelMenu,
        eSelectConfigDeviceMenu,
        eForeignControlContextMenu,
        Guide_Context_List,
        Guide_Context_Grid,
        EventsListContextMenu,
    }
}
