namespace UIC.UIElementModels
{
    /// <summary>
    /// Makes the views of the framework's UI element models on the platform.
    /// </summary>
    public class UIElementModelsViewCreator
    {
        /// <summary>
        /// Set by the platform at start.
        /// </summary>
        public static IUIElementsFactory Factory;
    }
}
