/*
 * Gives a multi-channel manager with no visual side: each page factory override returns null
 * instead of a record, picture-in-picture or video page, and the black-panel, last-playback and
 * OSD hooks have empty bodies.
 */
using BaseEngine;
using CPC.Engines;
using CPC.Engines.MultiChannel;
using ProgDvbNet.TrayMenu;

namespace NetSchedulerService
{
    class ServiceMultiChannelManager : MultiChannelManagerBase
    {

        public override IBackgroundRecordPage IMultiChannelCreator_CreateBackgroundRecordPage(MultiChannelManagerBase m, BackgroundPageStatic recStatci)
        {
            return null;
        }

        public override IPipPanelsPage IMultiChannelCreator_CreatePipPanelsPage(MultiChannelManagerBase m, PipPanelsPageStatic pipStatic)
        {
            return null;
        }

        public override IVideoPage IMultiChannelCreator_ChannelVideoPage(MultiChannelManagerBase m, GraphID id, string caption)
        {
            return null;
        }

        public override void RemoveEmptyBlackPanel()
        {
        }

        /// <summary>
        /// Empty body, so removing the last playback graph triggers no further action in this
        /// class.
        /// </summary>
        protected override void OnRemoveOfLastPlaybackGraph()
        {
        }

        protected override void ChangeCurrentGraphForOSD(GraphID currentGraphID)
        {
        }
    }
}
