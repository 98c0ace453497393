using BaseTypes;
using CPC.Engines;
using UIC.Actions;
using UIC.ChannelList.Search;

namespace UIC.UIManager
{
    /// <summary>
    /// Finds a channel by the number the user types with the digit keys: each digit adds to the
    /// number and finds the engine's channel of that number (none for an unknown number); Back
    /// takes the last digit away, Enter plays the channel found and ends the search. The search
    /// panel, when given, shows the typed number.
    /// </summary>
    public class ChannelSearchManager : SearchTextPanelController.ISearchTextPanelOwner
    {
        protected readonly SearchTextPanelController _SearchTextPanel;

        public SearchTextPanelController SearchTextPanel { get { return _SearchTextPanel; } }

        /// <summary>
        /// The digits typed; "" while no search runs.
        /// </summary>
        public string SearchText { get; private set; } = "";

        /// <summary>
        /// The channel of the typed number; null for none.
        /// </summary>
        public Channel FoundChannel { get; private set; }

        public ChannelSearchManager(SearchTextPanelController panel)
        {
            _SearchTextPanel = panel;
            if (panel != null)
                panel.Owner = this;
        }

        public bool IsSearchModeVisible()
        {
            return SearchText.Length > 0;
        }

        /// <summary>
        /// Whether the search panel offers its options button.
        /// </summary>
        public virtual bool IsNeedSearchOptionsButton()
        {
            return false;
        }

        protected virtual bool IsVirtKeyboardPressent()
        {
            return false;
        }

        protected virtual bool IsEventFromVirualKeyboard(object nativeArgs)
        {
            return false;
        }

        public virtual void ISearchTextPanelOwner_OnMenu()
        {
        }

        /// <summary>
        /// The user chose what to type: digits search a channel, letters the programmes.
        /// </summary>
        protected void OnShowPopupKeyboardTypeDialogResult(SearchState.ESearchMode mode)
        {
            if (_SearchTextPanel != null)
                _SearchTextPanel.SwitchSearchModeView(mode);
        }

        /// <summary>
        /// A key went down; true when the search used it. Keys typed on a virtual keyboard go to
        /// its text box instead.
        /// </summary>
        public bool OnKeyDown(MyKeycode key, object nativeArgs)
        {
            if (IsVirtKeyboardPressent() && IsEventFromVirualKeyboard(nativeArgs))
                return false;
            if (key >= MyKeycode.DIGIT_0 && key <= MyKeycode.DIGIT_9)
            {
                SetText(SearchText + (char)('0' + (key - MyKeycode.DIGIT_0)));
                return true;
            }
            if (SearchText.Length == 0)
                return false;
            if (key == MyKeycode.BACK)
            {
                SetText(SearchText.Substring(0, SearchText.Length - 1));
                return true;
            }
            if (key == MyKeycode.ENTER)
            {
                Channel ch = FoundChannel;
                SetText("");
                if (ch != null)
                    Main.PlayChannel(ch);
                return true;
            }
            return false;
        }

        private void SetText(string text)
        {
            SearchText = text;
            FoundChannel = FindChannel(text);
            if (_SearchTextPanel != null)
            {
                _SearchTextPanel.SwitchSearchModeView(text.Length > 0 ? SearchState.ESearchMode.RC : SearchState.ESearchMode.EpgPrograms);
                _SearchTextPanel.Text = text;
            }
        }

        /// <summary>
        /// The engine's channel whose number the digits give; null for none.
        /// </summary>
        public static Channel FindChannel(string digits)
        {
            int n;
            if (!int.TryParse(digits, out n))
                return null;
            return Main.Channels.Find(c => c.m_Number == n);
        }
    }
}
