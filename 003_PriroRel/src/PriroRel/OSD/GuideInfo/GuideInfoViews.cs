/*
 * Builds the controls of the channel guide-info panel and places them into the zones of a
 * GuideInfoZonesLayout. The constructor sets up the fixed controls, and InitModel then attaches
 * the model's tap and size-change handlers. After that the model drives the display through the
 * IUICChannelInfoView setters. Most setters hide their control when the text is empty. Several
 * setters are empty virtual methods here, so a derived view can supply network, recording and
 * chart output.
 */
using CPC.Engines;
using PriroRel.MyViews;
using ProgSharedRes;
using UIC;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.OSD.GuideInfo;
using Xamarin.Forms;

namespace PriroRel.OSD.GuideInfo {
    internal class GuideInfoViews : IUICChannelInfoView {

        protected GuideInfoZonesLayout _Zones;

        public GuideInfoZonesLayout Zones
        {
            get {
                return _Zones;
            }
        }

        /// <summary>
        /// Not a new label: the constructor points this at the zone layout's top caption label.
        /// </summary>
        public CaptionLabel _ChannelCaptionText;                                // tagChannelNameView

        public AppWindow OwnerAppWindow;

        /// <summary>
        /// Horizontal row holding the format/error text followed by the transponder text.
        /// </summary>
        public FocusableStackLayout _ChFormatTextAndChartLayout = new FocusableStackLayout()
        { Orientation = StackOrientation.Horizontal };
        public DescriptionLabel _ChFormatOrErrorText = new DescriptionLabel();   // tagChFormatOrErrorText
        public DescriptionLabel _TransponderText = new DescriptionLabel();      // tagTranspondersText

        /// <summary>
        /// Shared wrapping mode for the current-EPG caption and description and the two next-EPG
        /// captions.
        /// </summary>
        const LineBreakMode OsLineBreakMode = LineBreakMode.WordWrap;

        public CaptionLabel _CurrentEpgCaption = new CaptionLabel();                    // tagEpgCurrentCaption
        /// <summary>
        /// Two-column grid: the progress bar in a star column and the remaining-time text in an
        /// auto column.
        /// </summary>
        public Grid _EpgDurationFrame = new DefaultFrameworkGrid("duration");           // tagEpgCurrentDurationFrame  tagEpgCurrentDuration
        public MyProgressBar _CurrentEpgProgressBar = new MyProgressBar();              // tagEpgDurationProgressBar
        public DescriptionLabel _CurrentEpgDescription = new DescriptionLabel();        // tagEpgCurrentDescription
        public DescriptionLabel _EpgDurationLeftTextView = new DescriptionLabel();      // tagEpgDurationTextView

        public CaptionLabel _NextEpgCaption = new CaptionLabel();                                       // TAG_NEXTEPG_CAPTION
        public CaptionLabel _NextAfterNextEpgCaption = new CaptionLabel();                              // TAG_NEXT_AFTER_NEXT_EPG_CAPTION


        /// <summary>
        /// Needs the zones object already built; the logo view and caption label come from it, and
        /// the other controls are added into its zones.
        /// </summary>
        public GuideInfoViews(AppWindow o, GuideInfoZonesLayout zones)
        {
            this.OwnerAppWindow = o;
            this._Zones = zones;

            _ChannelCaptionText = _Zones.TopCaptionCaptionLabel;

            var logoView = _Zones.LogoView;
            // The logo is fitted into a fixed-size box from the OSD dimensions, so logos of any
            // shape keep their aspect ratio.
            logoView.Margin = new Thickness
                (
                OSDValues.ChInfo.LogoMarginLeft,
                OSDValues.ChInfo.LogoMarginTop,
                OSDValues.ChInfo.LogoMarginRight,
                OSDValues.ChInfo.LogoMarginBottom
                );

            logoView.WidthRequest = UIC.Dimentions.ChannelInfoLogoWidth;
            logoView.HeightRequest = UIC.Dimentions.ChannelInfoLogoHeight;
            logoView.VerticalOptions = LayoutOptions.Center;
            logoView.HorizontalOptions = LayoutOptions.Center;
            logoView.Aspect = Aspect.AspectFit;

            _CurrentEpgCaption.FontSize = UIC.Dimentions.Font_Medium;
            _CurrentEpgCaption.MaxLines = 1;
            _CurrentEpgCaption.TextColor = ProgSharedRes.MyColors.SecondColor;
            _CurrentEpgCaption.LineBreakMode = OsLineBreakMode;
            // The EPG caption zone stacks the current-EPG caption first and then the
            // format/transponder row.
            _Zones.EpgCaptionZone.Children.Add(_CurrentEpgCaption);

            _ChFormatOrErrorText.HorizontalOptions = LayoutOptions.FillAndExpand;
            _ChFormatOrErrorText.MaxLines = 2;

            // Tapping the format or error text switches the left side to radio-format selection
            // and the right side to the signal-format view.
            _ChFormatOrErrorText.GestureRecognizers.Add
                (new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        OwnerAppWindow.IUIMainApi_SwitchMode(ELeftSideMode.CHANNEL_INFO__SELECT_RADIO_FORMAT,
                                                                        UIC.RightSide.ERightSideMode.TV_SIGNAL_FORMAT,
                                                                        new UIC.DialogPanels.DlgPanelInitParams());
                    })
                });

            _ChFormatTextAndChartLayout.Children.Add(_ChFormatOrErrorText);

            // Only a right margin is set, which keeps the transponder text clear of the panel's
            // right edge.
            _TransponderText.Margin = new Thickness
                (
                0,
                0,
                UIC.Dimentions.LabelLeft,
                0
                );

            _ChFormatTextAndChartLayout.Children.Add(_TransponderText);

            _Zones.EpgCaptionZone.Children.Add(_ChFormatTextAndChartLayout);

            _CurrentEpgDescription.LineBreakMode = OsLineBreakMode;
            // Each control's row definition is added just before it is placed, so the
            // description's row sizes to its content and the duration frame's row takes the
            // remaining height.
            _Zones.LeftBottomZone.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            // Description at column 0, row 1 of the left-bottom grid.
            _Zones.LeftBottomZone.GridAdd(_CurrentEpgDescription, 0, 1);

            _EpgDurationFrame.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
            _EpgDurationFrame.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            // Column spacing separates the progress bar from the remaining-time text.
            _EpgDurationFrame.ColumnSpacing = UIC.Dimentions.LabelLeft;

            _CurrentEpgProgressBar.HeightRequest = UIC.Dimentions.EpgDurationLineHeight;
            _CurrentEpgProgressBar.HorizontalOptions = LayoutOptions.FillAndExpand;
            // Progress bar at column 0, row 0, in the star column, so it stretches and the time
            // text keeps its natural width.
            _EpgDurationFrame.GridAdd(_CurrentEpgProgressBar, 0, 0);

            _EpgDurationLeftTextView.FontSize = UIC.Dimentions.Font_Small;
            _EpgDurationFrame.GridAdd(_EpgDurationLeftTextView, 1, 0);

            _Zones.LeftBottomZone.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
            // Duration frame at column 0, row 2, under the description.
            _Zones.LeftBottomZone.GridAdd(_EpgDurationFrame, 0, 2);

            // The right panel holds the next and after-next EPG captions, spaced twice the normal
            // vertical gap.
            _Zones.RightPanelZone.Spacing = UIC.Dimentions.VerticalDivForElements * 2;

            _NextEpgCaption.LineBreakMode = OsLineBreakMode;
            _NextEpgCaption.FontSize = UIC.Dimentions.Font_Medium;
            _Zones.RightPanelZone.Children.Add(_NextEpgCaption);

            _NextAfterNextEpgCaption.LineBreakMode = OsLineBreakMode;
            _NextAfterNextEpgCaption.FontSize = UIC.Dimentions.Font_Medium;
            _Zones.RightPanelZone.Children.Add(_NextAfterNextEpgCaption);
        }


        /// <summary>
        /// Call once per view set: each call adds another tap recognizer to each control and
        /// another SizeChanged subscription. The caption and description taps are wired only when
        /// the right side is in time-and-what-next mode at this moment; the progress bar and
        /// duration frame always open the EPG list.
        /// </summary>
        public virtual void InitModel(UICChannelGuideInfoModel model)
        {

            // Show epg list click - on few controls
            if (OwnerAppWindow.RightSideManager.RightSideMode == UIC.RightSide.ERightSideMode.GUIDE_TIME_AND_NOW_WHAT_NEXT)
            {
                _CurrentEpgCaption.GestureRecognizers.Add
                    (new TapGestureRecognizer
                    {
                        Command = new Command(model.EpgFields.ShowEpgClick)
                    });
                _CurrentEpgDescription.GestureRecognizers.Add
                    (new TapGestureRecognizer
                    {
                        Command = new Command(model.EpgFields.ShowEpgClick)
                    });
                _NextEpgCaption.GestureRecognizers.Add
                    (new TapGestureRecognizer
                    {
                        Command = new Command(model.EpgFields.ShowEpgClick)
                    });
                _NextAfterNextEpgCaption.GestureRecognizers.Add
                    (new TapGestureRecognizer
                    {
                        Command = new Command(model.EpgFields.ShowEpgClick)
                    });
            }

            _CurrentEpgProgressBar.GestureRecognizers.Add
                (new TapGestureRecognizer
                {
                    Command = new Command(model.EpgFields.ShowEpgClick)
                });

            _EpgDurationFrame.GestureRecognizers.Add
                (new TapGestureRecognizer
                {
                    Command = new Command(model.EpgFields.ShowEpgClick)
                });

            // The model is told of every root size change, which is how it can relayout when the
            // panel is resized.
            Zones.RootView.SizeChanged += model.RootViewSizeChanged2;
        }

        public double GetRootLayoutWidth()     //<<required from Model 
        {
            return _Zones.RootView.Width;
        }


        public void SetChannelCaptionText(
             string caption,
             bool bLongCaptionMode)
        {
            _ChannelCaptionText.Text = caption;
            // The long-caption flag is stored on the zones layout, whose property is virtual.
            Zones.bLongCaptionMode = bLongCaptionMode;
        }

        public void SetTransponderInfoText(string txt)
        {
            _TransponderText.Text = txt;
        }

        public void SetTransponderInfoVisible(bool visible)
        {
            _TransponderText.IsVisible = visible;
        }

        public  void SetChFormatOrErrorColor(bool isError)
        {
            // Error text uses the error color; normal format text uses the secondary color.
            _ChFormatOrErrorText.TextColor = isError
                ? ProgSharedRes.MyColors.ErrorColor
                : ProgSharedRes.MyColors.SecondColor;
        }

        public  void SetChFormatOrErrorText(string txt, string tooltip)
        {
            // Null or empty text is passed as a single space, so the label is never given empty
            // text and stays laid out while visible.
            _ChFormatOrErrorText.SetTextAndToolTipAndHideIfEmpty(string.IsNullOrEmpty(txt) ? " " : txt,
                tooltip);
        }

        public void SetChFormatOrErrorVisible(bool visible)
        {
            _ChFormatOrErrorText.IsVisible = visible;
        }

        /// <summary>
        /// No-op here; the setters from this one down to SetRecordedSizeTextAndHideIfEmpty are
        /// virtual so a derived view can show network and recording details.
        /// </summary>
        public virtual void SetNetworkStateOrHintText(string txt)
        {
        }

        public virtual void SetNetworkStateOrHintTextOrHideIfEmpty(string txt)
        {
        }

        public virtual void SetNetworkStateOrHintVisible(bool visible)
        {
        }

        public virtual void SetRecordInfoVisible(bool v)
        {
        }

        public virtual void SetRecordFileNameTextAndHideIfEmpty(string txt)
        {
        }

        public virtual void SetRecordedSizeTextAndHideIfEmpty(string txt)
        {
        }

        public bool IsCurrentEpgVisible()
        {
            // Reports the caption's own visibility, which the hide-if-empty setter controls.
            return _CurrentEpgCaption.IsVisible;
        }

        public void SetCurrentEpgCaptionTextAndHideIfEmpty(string s, string tooltip)
        {
            _CurrentEpgCaption.SetTextAndToolTipAndHideIfEmpty(s, tooltip);
        }

        public void SetCurrentEpgDescriptionTextAndHideIfEmpty(string s, string tooltip)
        {
            _CurrentEpgDescription.SetTextAndToolTipAndHideIfEmpty(s, tooltip);
        }

        public void SetCurrentEpgDescriptionMaxLines(int maxLines, bool bForceHide)
        {
            // Stores the force-hide flag on the label and sets its height request to the
            // large-font size; the maxLines argument is not read here.
            _CurrentEpgDescription.bForceHide = bForceHide;

            _CurrentEpgDescription.HeightRequest = UIC.Dimentions.Font_Large;
        }

        public void SetEpgDurationFrameVisible(bool v)
        {
            _EpgDurationFrame.IsVisible = v;
        }

        public void SetEpgDurationOrHide(string durationStr, int durationPercent)
        {
            _EpgDurationLeftTextView.SetTextAndHideIfEmpty(durationStr);
            // Value100 takes the elapsed share on a 0–100 scale; for example 45 fills a bit under
            // half the bar.
            _CurrentEpgProgressBar.Value100 = durationPercent;
        }

        public void SetEpgNextTextsOrHide(
                string next, string nextToolTip,
                string nextAfterNext, string nextAfterNextToolTip)
        {
            _NextEpgCaption.SetTextAndToolTipAndHideIfEmpty(next, nextToolTip);
            _NextAfterNextEpgCaption.SetTextAndToolTipAndHideIfEmpty(
                nextAfterNext, nextAfterNextToolTip);
        }

        public void SetEpgNextMaxLines(int maxLines)
        {
            // The next and after-next captions always get the same line limit.
            _NextAfterNextEpgCaption.MaxLines = maxLines;
            _NextEpgCaption.MaxLines = maxLines;
        }

        //For Graph Chart ONLY:
        public virtual void SetVisibleGraphChart(bool b)
        {
        }

        public virtual void RefreshGraphChart()
        {
        }

    }
}
