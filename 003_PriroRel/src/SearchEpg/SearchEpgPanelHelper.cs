using System;
using System.Collections.Generic;
using PriroRel.MyViews;
using PriroRel.UIElements.TopButtonsH;
using PriroRel.UIEpg;
using UIC.ChannelList.Search;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace SearchEpg
{
    /// <summary>
    /// The search of the EPG panel's toolbar: a search button, and the text box it opens, which
    /// takes the toolbar's free width. The panel's guide shows the programmes holding the text:
    /// as it is typed in filter mode, otherwise on Enter. Closing the search empties the box.
    /// </summary>
    class SearchEpgPanelHelper : SearchTextPanelController.IPanel, SearchTextPanelController.ISearchText
    {
        public SearchTextPanelController SearchTextPanel { get; private set; }

        TopButtonEpgPanelSearch _Button;
        NativeEntry _Text;
        EpgListPanel _Panel;

        public void Create(List<ITopPanelItem> buttons, IGroup group, TopButtonsParams p, EpgListPanel panel, bool filterMode)
        {
            _Panel = panel;
            SearchTextPanel = new SearchTextPanelController { Panel = this };
            _Button = new TopButtonEpgPanelSearch(group, p, SearchTextPanel);
            _Text = new NativeEntry(p.OwnerAppWindow) { IsVisible = false, WidthRequest = 0 };
            group.AddChild(_Text);
            if (filterMode)
                _Text.TextChanged += (s, e) => Search();
            else
                _Text.Completed += (s, e) => Search();
            SearchTextPanel.SearchModeChanged += OnSearchModeChanged;
            GetButtons(buttons);
        }

        void Search()
        {
            _Panel.Search(string.IsNullOrEmpty(_Text.Text) ? null : _Text.Text);
        }

        void OnSearchModeChanged(bool on)
        {
            _Text.IsVisible = on;
            if (on)
                _Text.Focus();
            else
                _Text.Text = "";
        }

        public SearchTextPanelController.ISearchText SearchText { get { return this; } }

        public void GetButtons(List<ITopPanelItem> buttons)
        {
            buttons.Add(_Button);
        }

        public void ApplyWidth(ref double w)
        {
            _Text.WidthRequest = SearchTextPanel.IsSearchMode ? Math.Max(0, w) : 0;
            w -= _Text.WidthRequest;
        }
    }
}
