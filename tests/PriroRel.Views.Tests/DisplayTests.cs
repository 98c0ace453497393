/*
 * Checks how the display state takes its format from the device idiom and a platform override, how
 * dip and pixel values scale with Density, and how the signal and progress views bind to a model.
 * The tests set static display state and platform registrations, and they reset the ones that
 * would leak into later tests. They run in the Forms collection, so they never overlap the other
 * view tests.
 */
using PriroRel.Code;
using PriroRel.MyViews;
using UIC;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.Views.Tests
{
    [Collection("Forms")]
    public class DisplayTests
    {
        /// <summary>
        /// xUnit runs the constructor before each test, so Forms is initialized for every one of
        /// them.
        /// </summary>
        public DisplayTests()
        {
            Forms.Init();
        }

        class TvPlatform : UIC.PlatformDepended.API.IDisplayPlatformApi
        {
            /// <summary>
            /// Always reports TV, whatever format it is passed.
            /// </summary>
            public override void UpdateDisplayFormat(ref EDisplayFormat format) => format = EDisplayFormat.TV;
        }

        [Fact]
        public void Init2_TakesTheFormatFromTheIdiomThenFromThePlatform()
        {
            Device.SetIdiom(TargetIdiom.Tablet);
            FTVDisplayState.Init2();
            Assert.Equal(EDisplayFormat.Tablet, DisplayState.DisplayFormat2);
            Assert.False(DisplayState.ForceIsDesktop);
            // A tablet counts as a touch device and is not forced to desktop.
            Assert.True(UIC.Managers.InputTypeManager.bTouchPressent);

            // A desktop shown as a TV: the platform decides the format, the idiom the desktop flag.
            Device.SetIdiom(TargetIdiom.Desktop);
            UIC.PlatformDepended.API.DisplayPlatformApi._m = new TvPlatform();
            FTVDisplayState.Init2();
            // The registration is cleared right after use so that later calls to Init2 fall back
            // to the idiom.
            UIC.PlatformDepended.API.DisplayPlatformApi._m = null;
            Assert.Equal(EDisplayFormat.TV, DisplayState.DisplayFormat2);
            Assert.True(DisplayState.ForceIsDesktop);
            // The TV format switches input to remote control and turns touch off.
            Assert.True(UIC.Managers.InputTypeManager.bRcPressent);
            Assert.False(UIC.Managers.InputTypeManager.bTouchPressent);
        }

        [Fact]
        public void DipAndPixels_FollowTheDensity()
        {
            DisplayState.Density = 1.5;
            // At density 1.5, 10 dip is 10 × 1.5 = 15 pixels, and 3 pixels is 3 / 1.5 = 2 dip.
            Assert.Equal(15, DisplayState.DipToPixels(10));
            Assert.Equal(2f, DisplayState.PixelsToDip(3));
            // Density is static and is reset for the other tests.
            DisplayState.Density = 1;
        }

        class Signal
        {
            public int Level { get; set; }
            public int Progress { get; set; }
        }

        [Fact]
        public void LevelViews_BindBothWaysAndTakeTheLineHeight()
        {
            var source = new Signal { Level = 45, Progress = 30 };
            var signal = new SimpleSignalIndicator { BindingContext = source };
            var progress = new MyProgressBar { BindingContext = source };
            signal.SetBinding(SimpleSignalIndicator.ValueProperty, "Level");
            progress.SetBinding(MyProgressBar.Value100Property, "Progress");
            Assert.Equal(45, signal.Value100);
            Assert.Equal(30, progress.Value100);
            // With nothing bound to it, LockedOrMinus reports -1.
            Assert.Equal(-1, signal.LockedOrMinus);

            // Both bind two ways by default, so a value set on the view reaches the model.
            signal.Value100 = 80;
            progress.Value100 = 90;
            Assert.Equal(80, source.Level);
            Assert.Equal(90, source.Progress);
            // The signal indicator is twice the EPG duration line height, and the progress bar is
            // one line high.
            Assert.Equal(Dimentions.EpgDurationLineHeight * 2, signal.HeightRequest);
            Assert.Equal(Dimentions.EpgDurationLineHeight, progress.HeightRequest);
        }
    }
}
