/*
 * The helper lays out one grid row with three columns. A fixed-width mute button comes first, then
 * the slider filling the rest, then a percent label. Dragging the slider sets the engine's volume.
 * Each change the engine reports comes back through Audio._m.OnChanged and redraws all three
 * controls on the UI thread. OnDestroy must be called to unhook that handler from Audio._m.
 */
using System;
using CPC.Engines;
using CPC.PlatformDepended;
using PriroRel.MyViews;
using PriroRel.MyViews.Skia;
using UIC.Actions;
using UIC.AppWindows;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    /// <summary>
    /// The volume control put into a grid: a mute button and the volume slider with the value
    /// in percent. It follows the engine's volume and mute, and sets them from the slider and
    /// the button.
    /// </summary>
    class VolumeControlHelper
    {
        readonly AppWindow _Owner;
        readonly VolumeView _VolumeView = new VolumeView();
        readonly ImageButtonView _MuteButton = new ImageButtonView(true);
        readonly DescriptionLabel _Percent = new DescriptionLabel();

        public VolumeView VolumeView { get { return _VolumeView; } }
        public DescriptionLabel PercentLabel { get { return _Percent; } }

        public VolumeControlHelper(AppWindow owner, Grid place)
        {
            _Owner = owner;
            place.ColumnSpacing = UIC.Dimentions.ToolBarButtonDiv;
            place.ColumnDefinitions.Add(new ColumnDefinition { Width = UIC.Dimentions.ToolBarButtonSize });
            place.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            place.ColumnDefinitions.Add(new ColumnDefinition { Width = UIC.Dimentions.TextBoxShortWidth });
            _MuteButton.WidthRequest = _MuteButton.HeightRequest = UIC.Dimentions.ToolBarButtonSize;
            // The button only runs the toggle action; its picture changes when Audio reports the
            // new mute state.
            _MuteButton._FormsMyControlHelper.Click += () => ActionsManager._m.Execute(EAction.VodToggleMuteFullVolume);
            place.GridAdd(_MuteButton, 0, 0);
            _VolumeView.HeightRequest = UIC.Dimentions.ToolBarVolumeHeight;
            _VolumeView.VerticalOptions = LayoutOptions.Center;
            _VolumeView.VolumeManualChanging += OnVolumeManualChanging;
            place.GridAdd(_VolumeView, 1, 0);
            _Percent.VerticalOptions = LayoutOptions.Center;
            _Percent.HorizontalTextAlignment = TextAlignment.End;
            place.GridAdd(_Percent, 2, 0);
            Audio._m.OnChanged += OnAudioChanged;
            Update();
        }

        void OnVolumeManualChanging(double v, bool up)
        {
            // The drag is reported to the owner's AutoHideLeftSide as a key event.
            _Owner.AutoHideLeftSide.OnKeyEvent();
            // The slider works from 0 to 1, the engine in whole percent: 0.374 becomes 37.4,
            // rounded to 37.
            Audio._m.SetVolume((int)Math.Round(v * 100));
        }

        void OnAudioChanged()
        {
            // Update touches views, so it is run on the UI thread.
            Sync.UIRunAsync(Update);
        }

        void Update()
        {
            _MuteButton.UpdateLogoImage(true, Audio._m.bMute ? "volume_mute" : "volume");
            // While muted the label shows the localized mute text instead of a number, and the
            // slider still shows the volume.
            _Percent.Text = Audio._m.bMute ? CPC.Loc.g.GetString("Volume_Mute") : Audio._m.Volume + "%";
            // Volume is in percent, so 55 puts the slider at 0.55.
            _VolumeView.SetValume(Audio._m.Volume / 100.0);
        }

        public void OnDestroy()
        {
            Audio._m.OnChanged -= OnAudioChanged;
        }
    }
}
