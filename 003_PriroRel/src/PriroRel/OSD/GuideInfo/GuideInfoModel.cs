/*
 * Specializes the shared channel guide info model: it keeps the views and a logo model built on
 * the logo zone, passes channel changes on to that logo, and maps the next-EPG-frame visibility
 * onto the right panel flag.
 */
using BaseTypes;
using UIC.OSD.GuideInfo;

namespace PriroRel.OSD.GuideInfo
{
    class GuideInfoModel : UICChannelGuideInfoModel
    {
        GuideInfoViews _GarroDorViews;
        ChannelInfoLogoModel _LogoModel;
        public GuideInfoModel(GuideInfoViews v)
            : base(v, v.OwnerAppWindow)
        {
            _GarroDorViews = v;
            _LogoModel = new ChannelInfoLogoModel(v.Zones.LogoView);
        }
        public override void OnDestroy()
        {
            // The logo model is torn down before the base model.
            _LogoModel.OnDestroy();
            base.OnDestroy();
        }
        protected override void LogoModel_OnSetChannel(Channel channel)
        {
            if (_LogoModel != null)
                _LogoModel.OnChannelChange(channel);
        }

        public override void SetNextEpgFrameVisible(bool v)
        {
            _GarroDorViews.Zones.bRightPanelVisible = v;
        }
    }

}
