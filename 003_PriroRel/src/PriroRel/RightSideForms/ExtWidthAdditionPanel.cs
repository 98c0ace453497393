/*
 * Builds a column of three labels (channel caption, running programme with its time string, next
 * programme) and fills all of them from a single Update method. CreateView fills the labels once,
 * then subscribes to the channel store and to the EPG storage's active-telecast event. Both
 * handlers only post Update to the UI thread. OnBeforeDestroyView raises a flag and unsubscribes,
 * and Update checks that flag first.
 */
using CPC.Engines;
using CPC.PlatformDepended;
using EPG;
using EPG.Data;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.OSD.ChannelInfo;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.RightSideForms
{
    /// <summary>
    /// The panel a wide screen has room for beside the rest: the channel playing and its guide,
    /// the programme running (with its time left) and the next one, kept up to date as the
    /// channel or the programme changes.
    /// </summary>
    class ExtWidthAdditionPanel : BaseRightSideUiFragmentForms
    {
        internal readonly CaptionLabel _Caption = new CaptionLabel();
        internal readonly DescriptionLabel _Current = new DescriptionLabel();
        internal readonly DescriptionLabel _Next = new DescriptionLabel();
        /// <summary>
        /// Set on destroy so that an Update already queued through Sync.UIRunAsync does nothing
        /// once the view is gone, even though the handlers are removed.
        /// </summary>
        bool _bTerminated;

        public ExtWidthAdditionPanel(AppWindow wnd) : base(wnd)
        {
        }

        public override View CreateView(MyBundle state)
        {
            var root = new StackLayout { Padding = new Thickness(Dimentions.LeftRightBorder), VerticalOptions = LayoutOptions.FillAndExpand };
            root.Children.Add(_Caption);
            root.Children.Add(_Current);
            _Next.TextColor = ProgSharedRes.MyColors.ThirdColor;
            root.Children.Add(_Next);
            // Fills the labels before subscribing, so the panel is correct even if no event ever
            // arrives.
            Update();
            CurrentChannelStore.CurrentChannelChanged += CurrentChannelChanged;
            EpgInstance.MainStorage.ActiveTelecastChanged += OnActiveTelecastChanged;
            return root;
        }

        public override void OnBeforeDestroyView()
        {
            _bTerminated = true;
            CurrentChannelStore.CurrentChannelChanged -= CurrentChannelChanged;
            EpgInstance.MainStorage.ActiveTelecastChanged -= OnActiveTelecastChanged;
        }

        void CurrentChannelChanged(SetChannelParams scp)
        {
            Sync.UIRunAsync(Update);
        }

        void OnActiveTelecastChanged(EpgDataStorage storage, EpgDataChangedEventArgs e)
        {
            Sync.UIRunAsync(Update);
        }

        void Update()
        {
            if (_bTerminated)
                return;
            UICurrentEventEx prev, cur, next;
            bool nextIsUncertain;
            string curString, tmStr;
            // Only curString, tmStr and next are used below; prev, cur and nextIsUncertain are
            // ignored.
            ChannelInfoFunctions.PrepareGuide(null, System.DateTime.MinValue, null, false, out prev, out cur, out next, out nextIsUncertain, out curString, out tmStr);
            _Caption.Text = ChannelInfoFunctions.PrepareChannelCaption(CurrentChannelStore.UI_GetCurrent_Channel());
            // Example: curString "News" with tmStr "15 min" gives "News (15 min)"; with an empty
            // tmStr the text is just "News".
            _Current.SetTextAndHideIfEmpty(string.IsNullOrEmpty(tmStr) ? curString : curString + " (" + tmStr + ")");
            // With no next programme an empty string is passed, so this label gets no text.
            _Next.SetTextAndHideIfEmpty(next == null ? "" : ChannelInfoFunctions.GetStartAndNameStr(next.Event));
        }
    }
}
