/*
 * ApplyMode always tears down both panels first. If bar holders are set and the mode is not None,
 * it builds a new OSDToolbar for the top bar and a bottom panel picked by the mode. It then passes
 * them the current channel. The base class's keys, auto-hide checks and timer ticks go to
 * whichever panels exist at that moment. OnDoneParentPanel drops the holders, so a later mode
 * change builds nothing until OnInitParentPanel hands in new ones.
 */
using CPC.Engines;
using PriroRel.MyViews;
using PriroRel.OSD.ChannelInfo;
using PriroRel.OSD.GuideInfo;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.OSD;

namespace PriroRel.OSD
{
    /// <summary>
    /// The main window's OSD in Forms: the TV or radio panel hands it its top and bottom bars,
    /// and it puts the toolbar and the panel of the mode in them.
    /// </summary>
    class OSDManagerForms : OSDManager
    {
        /// <summary>
        /// The panel that holds the bars; a bar without a panel in it is transparent.
        /// </summary>
        public interface IOSDManagerOwner
        {
            void OSDManagerOwner_SetTopTranserency(bool tr);
            void OSDManagerOwner_SetBottomTranserency(bool tr);
        }

        /// <summary>
        /// Used by ApplyMode only after the _BottomParent check, so an owner must be given whenever
        /// a bottom holder is.
        /// </summary>
        IOSDManagerOwner _Owner;
        SimpleGradientSingleLayout _BottomParent;
        SimpleGradientSingleLayout _TopParent;
        /// <summary>
        /// Both stay null while the mode is None or no holders are set.
        /// </summary>
        BaseUIBottomPanel _Bottom;
        BaseUITopPanel _Top;

        public BaseUITopPanel TopPanel { get { return _Top; } }
        /// <summary>
        /// Null unless the bottom panel is channel info, which covers ManualChannelInfo and every
        /// mode without its own case below.
        /// </summary>
        public OSDChannelInfo InfoButtonPanelOrNull { get { return _Bottom as OSDChannelInfo; } }

        public OSDManagerForms(AppWindow w) : base(w)
        {
        }

        public void OnInitParentPanel(IOSDManagerOwner owner, SimpleGradientSingleLayout bottom, SimpleGradientSingleLayout top)
        {
            _Owner = owner;
            _BottomParent = bottom;
            _TopParent = top;
            // Builds the panels for the current mode right away instead of waiting for the next
            // mode change.
            ApplyMode(Mode);
        }

        protected override void ApplyMode(EOSDMode mode)
        {
            // Runs before the holder check, so old panels go even when there is nowhere to put new
            // ones.
            DestroyPanels();
            if (_BottomParent == null)
                return;
            bool shown = mode != EOSDMode.None;
            _Owner.OSDManagerOwner_SetTopTranserency(!shown);
            _Owner.OSDManagerOwner_SetBottomTranserency(!shown);
            if (!shown)
                return;
            _Top = new OSDToolbar(OwnerAppWindow);
            // The view is placed in its holder before AfterCreate, which expects it in place.
            _TopParent.Content = _Top.CreateView();
            _Top.AfterCreate();
            _Bottom = CreateBottomPanel(mode);
            _BottomParent.Content = _Bottom.CreateView();
            _Bottom.AfterCreate();
            // Runs last, when both panels exist, so the new bottom panel shows the current channel
            // at once.
            UpdateInformation();
        }

        BaseUIBottomPanel CreateBottomPanel(EOSDMode mode)
        {
            switch (mode)
            {
                case EOSDMode.GuideInfo: return new OSDGuideInfo(OwnerAppWindow);
                case EOSDMode.Volume: return new OSDVolume(OwnerAppWindow);
                case EOSDMode.Zoom: return new OSDZoom(OwnerAppWindow);
                case EOSDMode.ColorParameters: return new OSDColorParameters(OwnerAppWindow, false);
                case EOSDMode.ManualColorParameters: return new OSDColorParameters(OwnerAppWindow, true);
                case EOSDMode.Equalizer: return new OSDEqualizer(OwnerAppWindow);
                // The flag is true only for ManualChannelInfo; ChannelInfo and any other mode get
                // the plain channel info.
                default: return new OSDChannelInfo(OwnerAppWindow, mode == EOSDMode.ManualChannelInfo);
            }
        }

        void DestroyPanels()
        {
            // The fields are cleared before OnDestroy, so key and timer calls arriving meanwhile
            // find no panel.
            BaseUIBottomPanel bottom = _Bottom;
            BaseUITopPanel top = _Top;
            _Bottom = null;
            _Top = null;
            if (bottom != null)
            {
                bottom.OnDestroy();
                _BottomParent.Content = null;
            }
            if (top != null)
            {
                top.OnDestroy();
                _TopParent.Content = null;
            }
        }

        public override void OnInitParentPanel(bool first)
        {
            // Rebuilds with the holders kept from the other overload; the flag is not used.
            ApplyMode(Mode);
        }

        public override void OnDoneParentPanel()
        {
            // Must come before the holders are cleared, since DestroyPanels empties their Content.
            DestroyPanels();
            _Owner = null;
            _BottomParent = null;
            _TopParent = null;
        }

        protected override bool PanelOnKeypress(UICKeyEventArgs args, ref bool processByGui)
        {
            // Read once into a local, so the field becoming null after the check cannot lead to a
            // call on null.
            BaseUIBottomPanel bottom = _Bottom;
            return bottom != null && bottom.OsdOnKeypress(args, ref processByGui);
        }

        protected override bool IsPossibleForAutoHide()
        {
            BaseUIBottomPanel bottom = _Bottom;
            // With no bottom panel, auto-hide is allowed.
            return bottom == null || bottom.IsPossibleForAutoHide();
        }

        protected override void TickPanels()
        {
            BaseUIBottomPanel bottom = _Bottom;
            BaseUITopPanel top = _Top;
            if (bottom != null)
                bottom.OnTimer();
            if (top != null)
                top.OnTimer();
        }

        protected override void UpdateInformation()
        {
            if (_Bottom != null)
                _Bottom.UpdateInformation(Main.GetNode(CurrentChannelStore.UI_GetCurrent_Channel()));
        }

        /// <summary>
        /// The top bar keeps clear of the screen's top and side edges, the bottom bar of its
        /// bottom and side edges.
        /// </summary>
        public override void ApplySafeArea()
        {
            // Example: a safe area of (10, 20, 10, 30) gives the top bar a padding of (10, 20, 10,
            // 0) and the bottom bar (10, 0, 10, 30).
            Xamarin.Forms.Thickness safe = PriroRel.Code.FTVDisplayState.OsdSafeAreaPadding;
            if (_TopParent != null)
                _TopParent.Padding = new Xamarin.Forms.Thickness(safe.Left, safe.Top, safe.Right, 0);
            if (_BottomParent != null)
                _BottomParent.Padding = new Xamarin.Forms.Thickness(safe.Left, 0, safe.Right, safe.Bottom);
        }
    }
}
