using System.ComponentModel;
using ProgSharedRes;
using Xamarin.Forms;

namespace UIC.UIElementModels.List
{
    /// <summary>
    /// An item of a list, bound to its row: the row's background and caption colour follow the
    /// list's selected and marked items.
    /// </summary>
    public class ListItemBaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected readonly ListStateAndBackground _ListState;
        public readonly IListItemBaseModelClickReceiver ClickReceiver;

        public ListItemBaseModel(ListStateAndBackground own, IListItemBaseModelClickReceiver cr)
        {
            _ListState = own;
            ClickReceiver = cr;
        }

        /// <summary>
        /// The selected item shows the focus colour, the marked one (such as the channel playing)
        /// the marked colour; the others are transparent.
        /// </summary>
        public virtual Color BackgroundColor
        {
            get
            {
                if (_ListState != null && _ListState.SelectedItem == this)
                    return MyColors.FocusedColor;
                if (_ListState != null && _ListState.MarkedItem == this)
                    return MyColors.ListMarkedItemBackground;
                return MyColors.Transparent;
            }
        }

        /// <summary>
        /// The marked item's caption is in the accent colour.
        /// </summary>
        public Color CaptionColor
        {
            get { return _ListState != null && _ListState.MarkedItem == this ? MyColors.SecondColor : MyColors.MainColor; }
        }

        /// <summary>
        /// The list state calls this when the item became or stopped being selected or marked.
        /// </summary>
        public virtual void UpdateBackgroundColor()
        {
            OnPropertyChanged(nameof(BackgroundColor));
            OnPropertyChanged(nameof(CaptionColor));
        }

        /// <summary>
        /// The text that decides the item's width where a list sizes itself to its items.
        /// </summary>
        public virtual string GetTextForWidth()
        {
            return "";
        }

        /// <summary>
        /// Whether p stands for the same thing, so that a rebuilt list keeps its selection.
        /// </summary>
        public virtual bool IsSame(ListItemBaseModel p)
        {
            return p == this;
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
