/*
 * Shows the channel logo in the guide-info panel and keeps it current. OnChannelChange sets the
 * logo at once, then remembers the channel ID so the next logo-downloaded event for that ID
 * reloads the logo a single time. SetChannelLogo releases the previous image resource, builds a
 * new ImageSource and posts the Image update to the UI thread. Locking on the instance and nulling
 * the Image in OnDestroy stop any later or already-queued update from touching a destroyed view.
 */
using CPC.Engines;
using PriroRel.Code;
using System;
using Tools.ChLogos;
using Xamarin.Forms;

namespace PriroRel.OSD.GuideInfo {
    internal class ChannelInfoLogoModel {
        Image _LogoImage;
        bool _IsDelaydUpdate;
        BaseTypes.ChannelID _CurrentChannelID;

        internal ChannelInfoLogoModel(Image logoImage)
        {
            _LogoImage = logoImage;

            ExchangeHub.LogosDownloader.OnUpdateChLogoEvent
                += LogosDownloader_OnUpdateChLogoEvent;
        }

        internal void OnChannelChange(BaseTypes.Channel ch)
        {
            // Disarmed before the reload, so a download event that arrives during the switch is
            // not matched against the previous channel's ID.
            _IsDelaydUpdate = false;
            SetChannelLogo(ch);
            // A null channel leaves the delayed reload disarmed, so no download event can refresh
            // it.
            if (ch != null)
            {
                _CurrentChannelID = ch.m_ID;
                _IsDelaydUpdate = true;
            }
        }

        internal void OnDestroy()
        {
            // Unsubscribes before nulling the Image, so no new event handler starts after
            // teardown.
            ExchangeHub.LogosDownloader.OnUpdateChLogoEvent
                -= LogosDownloader_OnUpdateChLogoEvent;

            lock (this)
            {
                _LogoImage = null;
            }

            DisposeChannelLogoStreamIfNeed();
        }

        void LogosDownloader_OnUpdateChLogoEvent(BaseTypes.ChannelID id, object tag, string fnameOrNull)
        {
            // One-shot: the flag is cleared after the first match, so later events for the same ID
            // are ignored until the next channel change.
            if (_IsDelaydUpdate && id.CompareIDes(_CurrentChannelID) == 0)
            {
                SetChannelLogo(CurrentChannelStore.UI_GetCurrent_Channel());
                _IsDelaydUpdate = false;
            }
        }

        IDisposable _ChannelLogoDisposable;

        private void DisposeChannelLogoStreamIfNeed()
        {
            if (_ChannelLogoDisposable != null)
            {
                _ChannelLogoDisposable.Dispose();
            }
            _ChannelLogoDisposable = null;
        }

        private void SetChannelLogo(BaseTypes.Channel channel)
        {
            lock (this)
            {
                if (_LogoImage == null)
                {
                    return;
                }

                // Each call releases the previous logo's resource before creating a new one, so
                // only one is held at a time.
                DisposeChannelLogoStreamIfNeed();

                if (CurrentChannelStore.IsVodPlaybackMode)   //Skip logo
                {
                    _LogoImage.IsVisible = false;
                    return;
                }

                var logo = ChannelLogosManager._m.GetImage(channel);

                ImageSource img = null;

                // In the RU_LOGOS screenshot mode img stays null, so the UI step below hides the
                // logo.
                if (CPC.Customization.GlobalCPC.ScreenShortMode != CPC.Customization.GlobalCPC.EScreenShotMode.RU_LOGOS)
                {
                    img = ChListImages.Convert2(logo, out _ChannelLogoDisposable);
                }

                CPC.PlatformDepended.Sync.UIRunAsync(() =>
                {
                    lock (this)
                    {
                        // Checked again on the UI thread because OnDestroy may have nulled the
                        // Image after this update was queued.
                        if (_LogoImage != null)
                        {
                            if (img != null)
                            {
                                _LogoImage.Source = img;
                                img = null;

                                _LogoImage.IsVisible = true;
                            }
                            else
                            {
                                _LogoImage.IsVisible = false;
                            }
                        }
                    }
                });
            }
        }

    }
}
