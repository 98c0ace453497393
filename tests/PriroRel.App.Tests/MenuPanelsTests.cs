using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CPC.PlatformDepended;
using CPC.Scheduler;
using PriroRel.FtvAppWindows.AppHeaderTopMenu;
using PriroRel.MyViews;
using PriroRel.MyViews.Skia;
using PriroRel.PopupDialogs;
using PriroRel.RightSideForms;
using PriroRel.WPF.Code;
using UIC.Actions;
using UIC.Actions.Items;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.OSD;
using UIC.RightSide;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.App.Tests
{
    /// <summary>
    /// The panels that the header's main menu and the picture's context menu open.
    /// </summary>
    [Collection("Program")]
    public class MenuPanelsTests
    {
        readonly ProgramFixture _P;

        public MenuPanelsTests(ProgramFixture p)
        {
            _P = p;
        }

        static IEnumerable<Element> Visible(Element e)
        {
            if (e is VisualElement v && !v.IsVisible)
                yield break;
            yield return e;
            foreach (Element c in ((IElementController)e).LogicalChildren)
                foreach (Element x in Visible(c))
                    yield return x;
        }

        static void Tap(View v)
        {
            foreach (TapGestureRecognizer g in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                g.SendTapped(v);
        }

        [Fact]
        public void HeaderSchedulerListsTheTasksOfItsFile_ToolbarMenuZoomShowsTheZoomOsd()
        {
            var w = _P.Window;
            string file = Path.Combine(FileSystem.GetDefaultAppDataFolder().GetPath(), CPCScheduler.FileName);
            DateTime at = DateTime.UtcNow.Date.AddDays(2).AddHours(20);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<Scheduler>" +
                $"<Task type='eChangeChannel' start='{at:yyyy-MM-ddTHH:mm:ssZ}' duration='30' channel='1'/>" +
                $"<Task type='eChangeChannel' start='{at.AddHours(-3):yyyy-MM-ddTHH:mm:ssZ}' duration='90' channel='2'/></Scheduler>");
            // The file is read anew, as at a start.
            CPCScheduler._m = new CPCScheduler();
            try
            {
                ProgramFixture.Ui(() =>
                {
                    PopupDialogsManager.CloseAll();
                    w.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, null);
                    WindowMouse.OnMouse(w, 600, 5, EMyTouchAction.Move);
                    Tap(Visible(_P.Page).OfType<MyTopMenuBarItem>().Single(i => i.Text == "Scheduler"));
                });
                List<string> rows = null;
                for (int i = 0; i < 50 && !(rows?.Count > 0); i++, Thread.Sleep(100))
                    ProgramFixture.Ui(() => rows = ((IEnumerable)Visible(_P.Page).OfType<MyListView>().Single().ItemsSource).Cast<IEnumerable>()
                        .SelectMany(day => day.OfType<SchedulerListView.SchedulerItemModel>()).Select(r => r.Caption + " " + r.Duration).ToList());
                Assert.Equal(new[] { "Music 01:30:00", "News 00:30:00" }, rows);
                ProgramFixture.Ui(() => Tap(Visible(_P.Page).OfType<TopButtonBackButton>().Single()));
                Assert.Equal(ERightSideMode.TvPanel, w.RightSideManager.RightSideMode);

                ZoomIn.SetZoom(120);
                ProgramFixture.Ui(() =>
                {
                    WindowMouse.OnMouse(w, -1, -1, EMyTouchAction.Leave);
                    w.OSD.Show(EOSDMode.ManualChannelInfo);
                });
                ProgramFixture.Ui(() => Tap(Visible(_P.Page).OfType<UIElements.TopButtonChannelOrPlaybackContextMenu>().Single()));
                ProgramFixture.Ui(() => Tap(Visible(_P.Page).OfType<FocusableGrid>().Single(r => Visible(r).OfType<MyLabel>().FirstOrDefault()?.Text == "Zoom")));
                ProgramFixture.Ui(() =>
                {
                    Assert.Equal(EOSDMode.Zoom, w.OSD.Mode);
                    var zoom = Visible(_P.Page).OfType<ZoomCustomView>().Single();
                    Assert.Equal("120%", ((StackLayout)zoom.Parent).Children.OfType<Label>().Single().Text);
                    w.DispatchKeyEvent(new UICKeyEventArgs(MyKeycode.BACK, true));
                    Assert.Equal(EOSDMode.None, w.OSD.Mode);
                });
            }
            finally
            {
                ZoomIn.SetZoom(100);
                File.Delete(file);
                CPCScheduler._m = new CPCScheduler();
                ProgramFixture.Ui(() => WindowMouse.OnMouse(w, -1, -1, EMyTouchAction.Leave));
            }
        }
    }
}
