/*
 * Tests the OSD settings and the OSD window. Parse calls the non-public static Jni2Options by
 * reflection to turn a settings text into OSDSettings, and Set hands SetSettings an enabled
 * OSDSettings with a 250 ms subtitle delay. The settings tests store values through SetSettings
 * and read them back through Get, g_OptionsHelper and the mode queries. The parsing tests feed
 * entries split by '||'. The window test runs Create, Show, Draw2, GetOSDWindowSize and Destroy in
 * that order.
 */
using CommonWin32.ProgDvbExtAPI;
using CPC.Engines.Settings;
using System;
using System.Drawing;
using System.Reflection;
using Xunit;

namespace CommonWin32.Tests
{
    // One class, so the tests that share the engine's state run one after another.
    public class OsdTests
    {
        static OSDSettings Parse(string text)
        {
            // Jni2Options is found with NonPublic | Static and invoked with a null target;
            // anything it throws arrives wrapped in a TargetInvocationException.
            return (OSDSettings)typeof(OSDSettings).GetMethod("Jni2Options", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { text });
        }

        static bool Set(int showTimeMs, bool gui = false)
        {
            return OSDSettings.SetSettings(new OSDSettings { m_bEnabled = true, m_bGuiMode = gui, m_ShowTime = TimeSpan.FromMilliseconds(showTimeMs), m_SubtitlesDelay = TimeSpan.FromMilliseconds(250) });
        }

        [Fact]
        public void SettingsGivenToSetSettingsComeBackThroughGet()
        {
            // Subtitles are switched off in EnginesSettings, which is the state that
            // IsSubtitleEnabled(false) is checked against below.
            EnginesSettings.bEnableSubtitles = false;
            Assert.True(Set(4000, gui: true));
            OSDSettings r = OSDSettings.Get();
            Assert.True(r.m_bEnabled);
            Assert.False(r.m_bHdMode);
            Assert.Equal(TimeSpan.FromSeconds(4), r.m_ShowTime);
            Assert.Equal(TimeSpan.FromMilliseconds(250), r.m_SubtitlesDelay);
            Assert.True(OSDSettings.IsGuiMode());
            Assert.False(OSDSettings.IsSubtitleEnabled(false));
        }

        [Fact]
        public void CachedSettingsAreKeptUntilNullIsAssigned()
        {
            Set(1000);
            // After null is assigned, reading g_OptionsHelper yields settings that are then kept:
            // after Set(2000) the same object comes back, and the 2 s show time appears only once
            // null is assigned again.
            OSDSettings.g_OptionsHelper = null;
            OSDSettings cached = OSDSettings.g_OptionsHelper;
            Set(2000);
            Assert.Same(cached, OSDSettings.g_OptionsHelper);
            OSDSettings.g_OptionsHelper = null;
            Assert.Equal(TimeSpan.FromSeconds(2), OSDSettings.g_OptionsHelper.m_ShowTime);
        }

        [Fact]
        public void OnlyExactOneTurnsAFlagOn()
        {
            // Only an entry whose value is exactly 1 turns its flag on; 'true' and ' 1' leave
            // theirs false.
            OSDSettings r = Parse("ena1||hdetrue||hdp 1");
            Assert.True(r.m_bEnabled);
            Assert.False(r.m_bHdMode);
            Assert.False(r.m_bHDModePossible);
        }

        [Fact]
        public void ShortAndUnknownEntriesAreIgnoredAndTheLastRepeatWins()
        {
            // Empty, too short and unknown entries are skipped. Of the 100 and 200 entries the
            // later one wins, and with 'dtm12x' m_SubtitlesDelay stays zero.
            OSDSettings r = Parse("ab||||xyz1||sht100||ena1||sht200||dtm12x||");
            Assert.True(r.m_bEnabled);
            Assert.Equal(TimeSpan.FromMilliseconds(200), r.m_ShowTime);
            Assert.Equal(TimeSpan.Zero, r.m_SubtitlesDelay);
        }

        [Fact]
        public void EmptyTextGivesDefaults()
        {
            OSDSettings r = Parse("");
            Assert.NotNull(r);
            Assert.False(r.m_bEnabled || r.m_bHdMode || r.m_bHDModePossible);
            Assert.Equal(TimeSpan.Zero, r.m_ShowTime);
        }

        [Fact]
        public void AWindowIsCreatedShownDrawnAndDestroyed()
        {
            IntPtr osd = OSD.Create(0, 10, 10, 650, 370, false, "test", 0, 1);
            Assert.NotEqual(IntPtr.Zero, osd);
            OSD.Show(osd, true);
            int w = 0, h = 0;
            // Draw2 gets the bitmap's GDI handle, and the window size read back is expected to be
            // that 320x180 bitmap's size.
            using (Bitmap bmp = new Bitmap(320, 180))
                Assert.True(OSD.Draw2(osd, 320, 180, bmp.GetHbitmap(), -1, -1, false));
            Assert.True(OSD.GetOSDWindowSize(ref w, ref h));
            Assert.Equal(new[] { 320, 180 }, new[] { w, h });
            OSD.Destroy(osd);
            // Once Destroy has run there is no OSD window, so the size query returns false.
            Assert.False(OSD.GetOSDWindowSize(ref w, ref h));
        }
    }
}
