/*
 * Adapts UICIndicatorsManager to these views and passes itself to Init as the factory for
 * indicator buttons and spacers. Spacers get width only while the right side is in record,
 * record-schedule or record-tracking mode, and this flag is recomputed on each resize.
 */
using UIC.AppWindows;
using UIC.OSD.ChannelInfo;
using Xamarin.Forms;
using Dimentions = UIC.Dimentions;
using UIC.OSD.ChannelInfo.Indicators;
using UIC.RightSide;

namespace PriroRel.OSD.ChannelInfo
{
    class IndicatorsManager : UICIndicatorsManager, UIC.OSD.ChannelInfo.Indicators.IIndicatorButtonFactory
    {

        public AppWindow OwnerAppWindow;
        bool _bNeedDiv;
        public IndicatorsManager(StackLayout parent, ChannelInfoTimeShiftModel ts, UICChannelInfoModel model, AppWindow appWindow, bool inOsdChannelInfo, bool smallButtons, EButtons eButtons)
        {
            OwnerAppWindow = appWindow;
            // Set before Init, since CreateButtonsDiv reads _bNeedDiv for every spacer this
            // factory creates.
            UpdateNeedDiv();
            Init(this, parent, ts, model, inOsdChannelInfo, smallButtons, parent.Spacing, eButtons);
        }

        private void UpdateNeedDiv()
        {
            _bNeedDiv = OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.RecordOrRecSchedule || OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.RecordTracking;
        }

        /// <summary>
        /// The parent must be a StackLayout; the button takes the current size mode.
        /// </summary>
        public IIndicatorButton CreateIndicatorButton(object parent, IndicatorBase ib)
        {
            IndicatorButton b = new IndicatorButton(ib);
            b.CreateButton((StackLayout)parent, _SmallButtonsMode);
            return b;
        }
        public IButtonsDiv CreateButtonsDiv(object parent)
        {

            return new ProgTVosdButtonsDiv(parent, _SmallButtonsMode, _bNeedDiv);
        }

        public AppWindow GetOwnerUicWindow()
        {
            return OwnerAppWindow;
        }

        /// <summary>
        /// Size mode or spacer changes resize all buttons and spacers; visibility is then
        /// recalculated for the new width every time.
        /// </summary>
        public void OnResize(double zoneWidth, bool smallButtons)
        {
            // For example, going from None to RecordTracking flips _bNeedDiv to true, so every
            // button and spacer is resized even when the size mode is unchanged.
            bool needDiv = _bNeedDiv;
            UpdateNeedDiv();
            if (_SmallButtonsMode != smallButtons || needDiv != _bNeedDiv)
            {
                _SmallButtonsMode = smallButtons;
                foreach (IBaseForButtonAndDiv be in _AllButtons)
                    if (be != null)
                        be.OnResize(smallButtons, _bNeedDiv);
            }
            UpdateVisibleOfButtons(zoneWidth);
        }



    }
}
