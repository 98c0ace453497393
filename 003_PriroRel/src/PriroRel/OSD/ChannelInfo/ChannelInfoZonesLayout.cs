/*
 * Extends the guide info zone layout with placement of the indicator strip IndicatorsZone2. The
 * strip is added only when indicators belong in the OSD, touch input is present and customization
 * does not hide the right arrow OSD channel buttons. It then goes into a new bottom row when a
 * right-side mode is active or the display is portrait. Otherwise it goes into column 1 of the top
 * row, where bLongCaptionMode later moves it between rows 0 and 1.
 */
using PriroRel.OSD.GuideInfo;
using UIC.LeftSide;
using UIC.RightSide;
using Dimentions = UIC.Dimentions;
using UIC.AppWindows;
using Xamarin.Forms;
using UIC.Managers;
using CPC.Customization;

namespace PriroRel.OSD.ChannelInfo
{
    class ChannelInfoZonesLayout : GuideInfoZonesLayout
    {
        public bool bIndicatorsInBottom
        {
            get
            {
                return OwnerAppWindow.RightSideManager.RightSideMode != ERightSideMode.None || OwnerAppWindow.DisplayState.IsPortrait;
            }
        }

        /// <summary>
        /// Always true, so the smaller OsdIndicatorButtonSize is used for the row and the buttons.
        /// </summary>
        public bool bSmallIndicatorsBottoms
        {
            get
            {
                return true;
            }
        }
        

        /// <summary>
        /// False only with OSD buttons at the bottom in record tracking mode; ChannelInfoModel uses
        /// the same test to decide on an indicators manager.
        /// </summary>
        public override bool bNeedIndicatorsInOsd
        {
            get
            {
                return !(GlobalUI.bOsdButtonsInBottom && OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.RecordTracking);
            }
        }

        public override bool bLongCaptionMode
        {
            get
            {
                return _bLongCaptionMode;
            }
            set
            {
                // Only a real change acts. The strip moves to row 1 in long caption mode and back
                // to row 0 otherwise, but only when it is not in the bottom row and the display is
                // landscape.
                if (_bLongCaptionMode != value)
                {
                    _bLongCaptionMode = value;
                    if (bNeedIndicatorsInOsd)
                        if (!bIndicatorsInBottom)
                        {
                            if (!OwnerAppWindow.DisplayState.IsPortrait)
                                Grid.SetRow(IndicatorsZone2, value ? 1 : 0);
                        }
                }
            }
        }

        protected override bool bNeedRightPanelInButtonIfNoSpaceInRight { get { return false; } }
        public ChannelInfoZonesLayout(AppWindow w):base(w)
        {
        }

        protected override void Init()
        {
            bool b;
            base.Init();
            b = bSmallIndicatorsBottoms;
            if (bNeedIndicatorsInOsd && InputTypeManager.bTouchPressent && !Manager.Current.IsHide(BaseCustom.EHideFlags.RightArrowOsdChannelButtons))
            {
                if (bIndicatorsInBottom)
                {
                    // The row index is the count after adding, minus one; for example, with two
                    // base rows the strip lands in row 2.
                    _Grid.RowDefinitions.Add(new RowDefinition { Height = b ? Dimentions.OsdIndicatorButtonSize : Dimentions.ToolBarButtonSize });
                    _Grid.GridAdd(IndicatorsZone2, 0, _Grid.RowDefinitions.Count - 1);
                    if (OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.None)
                        IndicatorsZone2.HorizontalOptions = Xamarin.Forms.LayoutOptions.Center;
                    else
                        IndicatorsZone2.HorizontalOptions = Xamarin.Forms.LayoutOptions.Center;
                }
                else
                {
                    _Grid.GridAdd(IndicatorsZone2, 1, 0);
                    IndicatorsZone2.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
                }
                IndicatorsZone2.Orientation = Xamarin.Forms.StackOrientation.Horizontal;
                IndicatorsZone2.Spacing = Dimentions.ToolBarButtonDiv;
                IndicatorsZone2.VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;

            }
        }
    }
}
