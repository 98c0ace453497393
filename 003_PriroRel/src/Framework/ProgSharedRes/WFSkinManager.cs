namespace ProgSharedRes
{
    /// <summary>
    /// The skin of the application: the sizes of its fonts and elements and its background.
    /// </summary>
    public abstract class WFSkinManager
    {
        /// <summary>
        /// Sets the font and element sizes from the settings through the platform's display.
        /// </summary>
        public void ApplySkin()
        {
            UIC.PlatformDepended.API.DisplayPlatformApi.UpdateFontSize();
        }

        /// <summary>
        /// Sets MyColors.AppBackgroundColor from the background and gives it to the pages.
        /// </summary>
        public abstract void UpdateAppBackgroudColor();
    }
}
