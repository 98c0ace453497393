/*
 * An enum of two modes: Normal and FullScreen.
 */
namespace UIC.UIManager
{
    /// <summary>
    /// Normal is 0, so an unset value reads as Normal.
    /// </summary>
    public enum EAppMainWindowFullScreenMode { Normal, FullScreen }
}
