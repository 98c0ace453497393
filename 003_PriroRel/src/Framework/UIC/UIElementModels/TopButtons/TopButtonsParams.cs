using UIC.AppWindows;

namespace UIC.UIElementModels.TopButtons
{
    /// <summary>
    /// What the buttons of one toolbar share: their window and their size, taken from Dimentions
    /// by Set (again after the font size changed).
    /// </summary>
    public class TopButtonsParams
    {
        public readonly AppWindow OwnerAppWindow;
        public double _LocalToolBarButtonSize;
        public double _LocalToolBarButtonDiv;

        public TopButtonsParams(AppWindow owner)
        {
            OwnerAppWindow = owner;
            Set();
        }

        public void Set()
        {
            _LocalToolBarButtonSize = Dimentions.ToolBarButtonSize;
            _LocalToolBarButtonDiv = Dimentions.ToolBarButtonDiv;
        }
    }
}
