using System;
using System.Collections.Generic;
using NoPCL;
using ProgSharedRes;
using UIC.AppWindows;
using UIC.UIElementModels.List;
using Xamarin.Forms;

namespace PriroRel.MyViews.UIEpg
{
    /// <summary>
    /// A list of a window whose rows can go in groups by local day, each under its date.
    /// </summary>
    class BaseDaysGroupedListView
    {
        /// <summary>
        /// The rows of one day.
        /// </summary>
        public class EpgEventDayModel : List<object>
        {
            public readonly DateTime Day;

            public EpgEventDayModel(DateTime day)
            {
                Day = day;
            }

            /// <summary>
            /// The day's date in the user's long format, such as "Monday, 6 January 2025".
            /// </summary>
            public string Caption { get { return Day.ToString("D"); } }
        }

        /// <summary>
        /// The header of a day's group: its date, centred.
        /// </summary>
        public class EpgEventDayCell : ViewCell
        {
            public EpgEventDayCell()
            {
                var label = new CaptionLabel { HorizontalTextAlignment = TextAlignment.Center };
                label.SetBinding(Label.TextProperty, nameof(EpgEventDayModel.Caption));
                View = new StackLayout
                {
                    BackgroundColor = MyColors.epg_day_header_back_color,
                    Padding = new Thickness(UIC.Dimentions.LeftRightBorder, 0),
                    Children = { label }
                };
            }
        }

        public readonly AppWindow OwnerAppWindow;
        public MyListView _ListView;

        /// <summary>
        /// Raised by Up on the list's first row: the toolbar above it takes the focus.
        /// </summary>
        public event SimpleEventHandler OnRequestFocusOnToolBar
        {
            add { _ListView.OnRequestFocusAbove += value; }
            remove { _ListView.OnRequestFocusAbove -= value; }
        }

        public BaseDaysGroupedListView(AppWindow w)
        {
            OwnerAppWindow = w;
        }

        /// <summary>
        /// Makes the list, on the given list state or its own; without day headers its groups
        /// show flat.
        /// </summary>
        public virtual View OnCreate(bool isNeedDayHeaders, ListStateAndBackground listStateOrNull)
        {
            _ListView = new MyListView(listStateOrNull)
            {
                IsDayHeaders = isNeedDayHeaders,
                HasUnevenRows = true,
                GroupHeaderTemplate = new DataTemplate(typeof(EpgEventDayCell))
            };
            return _ListView;
        }
    }
}
