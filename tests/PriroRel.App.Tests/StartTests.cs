using System.Linq;
using CPC.Engines;
using UIC.OSD;
using UIC.RightSide;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.App.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        readonly ProgramFixture _P;

        public StartTests(ProgramFixture p)
        {
            _P = p;
        }

        [Fact]
        public void Start_BuildsTheMainPageWithTheTvAndItsFirstChannel()
        {
            Assert.Equal(CPC.PlatformDepended.IAppBilling.ERegState.ExpiredTrial, _P.Loading.RegState);
            Assert.True(_P.Loading.bNeedDelay);
            Assert.Same(_P.Window, UIC.AppWindows.AppWindowsManager.MainWindow);
            Assert.Equal(ERightSideMode.TvPanel, _P.Window.RightSideManager.RightSideMode);
            Assert.Equal(1, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
        }
    }
}
