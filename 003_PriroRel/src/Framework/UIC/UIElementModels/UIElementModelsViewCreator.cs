namespace UIC.UIElementModels
{
    /// <summary>
    /// Makes the views of a dialog page's element models into the page's group, through the
    /// platform's factory (set at start).
    /// </summary>
    public class UIElementModelsViewCreator
    {
        /// <summary>
        /// The platform's views for element models.
        /// </summary>
        public interface IFactory
        {
        }

        /// <summary>
        /// The page's buttons, which the page's models show, hide and name.
        /// </summary>
        public interface IButtonsControl
        {
        }

        /// <summary>
        /// The left menu that shows the page.
        /// </summary>
        public interface ILeftMenuPageOwnerApi
        {
        }

        public static IFactory Factory;

        public readonly IGroup Parent;
        public readonly IButtonsControl Buttons;
        public readonly ILeftMenuPageOwnerApi Owner;

        public UIElementModelsViewCreator(IGroup parent, IButtonsControl buttons, ILeftMenuPageOwnerApi owner)
        {
            Parent = parent;
            Buttons = buttons;
            Owner = owner;
        }
    }
}
