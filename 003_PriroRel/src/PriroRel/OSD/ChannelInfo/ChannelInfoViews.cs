/*
 * Adds the channel-info-only controls to the guide info zones and exposes them through setter
 * overrides the model calls. A two-column grid in LeftBottomZone holds the network state or hint
 * label beside an initially hidden try-again button. A hidden horizontal record row with icon,
 * file name and size goes into the timeshift panel zone. The traffic chart is built only when
 * first made visible, and InitModel connects the size label's tap to the model.
 */
using UIC.OSD.GuideInfo;
using PriroRel.OSD.GuideInfo;
using UIC.AppWindows;
using Xamarin.Forms;
using PriroRel.MyViews;
using UIC.Helpers;
using Dimentions = UIC.Dimentions;
using CPC.Loc;
using CPC.Customization;
using CPC.Engines;
using System;
using UIC.Managers;
using UIC.RightSide;

namespace PriroRel.OSD.ChannelInfo
{
    class ChannelInfoViews : GuideInfoViews
    {
        public ImageButtonView _RecordImage;
        TrafficGraphView _TrafficGraphView;
        public  DescriptionLabel _NetworkStateOrHintText = new DescriptionLabel();
        public DescriptionLabel _RecordFileNameText = new DescriptionLabel();
        public DescriptionLabel _RecordSizeText = new DescriptionLabel();

        public StackLayout _RecordInfoLayout = new StackLayout();
        public Grid _NetworkStateOrHintTextAndTryButtonLayout = new DefaultFrameworkGrid("ns");
        public TextButtonView _TryAgainButton = new TextButtonView();

        public ChannelInfoViews(AppWindow o, ChannelInfoZonesLayout zones):base(o, zones)
        {
            // The star column lets the label take the width left over, and the Auto column sizes
            // the button to its text.
            _NetworkStateOrHintTextAndTryButtonLayout.ColumnSpacing = Dimentions.LabelLeft;
            _NetworkStateOrHintTextAndTryButtonLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            _NetworkStateOrHintTextAndTryButtonLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Bottom spacing under the label is dropped in record tracking mode.
            if (OwnerAppWindow.RightSideManager.RightSideMode != ERightSideMode.RecordTracking)
                _NetworkStateOrHintText.Margin = new Thickness(0, 0, 0, Dimentions.VerticalDivForElements);

            _NetworkStateOrHintText.MaxLines = 3;
            _NetworkStateOrHintTextAndTryButtonLayout.GridAdd(_NetworkStateOrHintText, 0, 0);

            _TryAgainButton.Margin = new Thickness(Dimentions.LabelLeft, 0, 0, 0);
            _TryAgainButton.IsVisible = false;
            _TryAgainButton._FormsMyControlHelper.IsFocusable = true;
            _TryAgainButton.Text = CPC.Loc.g.GetString("Button_Try again");
            _TryAgainButton.FontSize = Dimentions.Font_Small;
            _TryAgainButton.HorizontalOptions = LayoutOptions.Fill;
            _NetworkStateOrHintTextAndTryButtonLayout.GridAdd(_TryAgainButton, 1, 0);

            // After each layout the grid's current height becomes its minimum, so it is not
            // squeezed below the height it last had when space runs short.
            _NetworkStateOrHintTextAndTryButtonLayout.SizeChanged += (object a, EventArgs s) => _NetworkStateOrHintTextAndTryButtonLayout.MinimumHeightRequest = _NetworkStateOrHintTextAndTryButtonLayout.Height;

            // Places the grid in a new Auto row, as column 0, row 0 of LeftBottomZone.
            _Zones.LeftBottomZone.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _Zones.LeftBottomZone.GridAdd(_NetworkStateOrHintTextAndTryButtonLayout, 0, 0);
            CreateRecordInfoLayoutPanel(_Zones.TimeshiftPanelZone);

        }

        /// <summary>
        /// The model must be a ChannelInfoModel, since its RecordSize_Click becomes the tap command
        /// of the size label; this runs after the base InitModel.
        /// </summary>
        public override void InitModel(UICChannelGuideInfoModel model)
        {
            base.InitModel(model);
                _RecordSizeText.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command((model as ChannelInfoModel).RecordSize_Click)
            });

        }

        /// <summary>
        /// Builds the chart once and inserts it as the third child of _ChFormatTextAndChartLayout,
        /// which therefore needs at least two children already; later calls do nothing.
        /// </summary>
        internal void AddTrafficChartViewToLayout ()
        {
            int pos = 2;
            if (_TrafficGraphView == null)
            {
                _TrafficGraphView = new TrafficGraphView(OwnerAppWindow);
                _TrafficGraphView.WidthRequest = Dimentions.TrafficChartWidth;
                _TrafficGraphView.VerticalOptions = new LayoutOptions( LayoutAlignment.Fill, false );
                _ChFormatTextAndChartLayout.Children.Insert(pos, _TrafficGraphView);
            }

        }
        /// <summary>
        /// Builds the record row hidden; SetRecordInfoVisible shows it. The file name truncates at
        /// its head so the end of a long name stays visible, and its wrapping Grid fills the width
        /// between the icon and the size text.
        /// </summary>
        private void CreateRecordInfoLayoutPanel(StackLayout place)
        {
            _RecordInfoLayout.Orientation = Xamarin.Forms.StackOrientation.Horizontal;
            _RecordInfoLayout.HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
            _RecordInfoLayout.VerticalOptions = LayoutOptions.Center;
            _RecordInfoLayout.Padding = new Thickness(0, Dimentions.VerticalDivForElements, 0, 0);
            _RecordInfoLayout.IsVisible = false;
            _RecordImage = OSDTopTVPlaybackInfo.CreateImgeViewIndicatod("toolbar_record", null);
            _RecordImage.Margin = new Thickness(0,0, Dimentions.SmallLogoAndCaptionDivSpace, 0);
            _RecordInfoLayout.Children.Add(_RecordImage);
            _RecordFileNameText.HorizontalOptions= LayoutOptions.FillAndExpand;
            _RecordFileNameText.LineBreakMode = LineBreakMode.HeadTruncation;
            _RecordFileNameText.MaxLines = 1;
            Grid recFileName = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            recFileName.Children.Add(_RecordFileNameText);
            _RecordInfoLayout.Children.Add(recFileName);
            _RecordSizeText.MaxLines = 1;
            _RecordSizeText.Margin = new Thickness(Dimentions.LeftRightBorder, 0, 0, 0);
            _RecordSizeText.HorizontalOptions = LayoutOptions.Center;
            _RecordInfoLayout.Children.Add(_RecordSizeText);
            place.Children.Add(_RecordInfoLayout);
            // Tapping the record icon opens the RecordInfo popup for the recording found in the
            // current graph, passing it as ObjectParam; with no recording the tap does nothing.
            _RecordImage.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    UIC.DialogPanels.DlgPanelInitParams par = new UIC.DialogPanels.DlgPanelInitParams();
                    BaseEngine.RecordProcessID prc = Main.GetCurrentGraph().IsAnyRecordingInGraph();
                    if (prc != null)
                    {
                        par.ObjectParam = prc;
                        OwnerAppWindow.RaisePopupDlgPanel(UIC.LeftSide.ELeftSideMode.RecordInfo, par);
                    }
                })
            });
        }

        public override void SetNetworkStateOrHintText(string txt)
        {
            _NetworkStateOrHintText.Text = txt;
        }
        public override void SetNetworkStateOrHintTextOrHideIfEmpty(string txt)
        {
            _NetworkStateOrHintText.SetTextAndHideIfEmpty(txt);
        }
        public override void SetNetworkStateOrHintVisible(bool visible)
        {
            _NetworkStateOrHintText.IsVisible = visible;
        }


        public override void SetRecordInfoVisible(bool v)
        {
            _RecordInfoLayout.IsVisible = v;
        }
        public override void SetRecordFileNameTextAndHideIfEmpty(string txt)
        {
            if (_RecordFileNameText != null)
                _RecordFileNameText.SetTextAndHideIfEmpty(txt);
        }
        public override void SetRecordedSizeTextAndHideIfEmpty(string txt)
        {
            if (_RecordSizeText != null)
                _RecordSizeText.SetTextAndHideIfEmpty(txt);
        }

        /// <summary>
        /// An existing chart is just shown or hidden. Without one, true builds it and false leaves
        /// it unbuilt, so the chart only exists after it was first requested.
        /// </summary>
        public override void SetVisibleGraphChart(bool b)
        {
            if (_TrafficGraphView != null)
            {
                _TrafficGraphView.IsVisible = b;

            }else
            {
                if (b)
                    AddTrafficChartViewToLayout();
            }      
        }

        /// <summary>
        /// Does nothing until the chart exists; otherwise advances it through its OnTimer.
        /// </summary>
        public override void RefreshGraphChart()
        {
            if (_TrafficGraphView != null)
            {
                _TrafficGraphView.OnTimer();
            }
        }
    }
}
