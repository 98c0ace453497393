/*
 * Tests the program's left side, its channel and EPG lists, the EPG toolbar and the digit channel
 * search by driving the real UI through the shared ProgramFixture. Every action and every read
 * runs inside ProgramFixture.Ui, and each action is followed by an empty Ui call, so the asserts
 * come after a further pass on the UI thread. Find, Texts and Rows see only what
 * ProgramFixture.Visible yields. The constructor resets the program before each test, and
 * OpenGuide, Tap, TapRow and Key act as a user would; Rows turns a list's cells into Row values
 * for the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CPC.Engines;
using PriroRel.LeftSideForms;
using PriroRel.LeftSideForms.CaptionForms;
using PriroRel.MainForm;
using PriroRel.MyViews;
using PriroRel.MyViews.CLOLV;
using PriroRel.PopupDialogs;
using PriroRel.UIElements.TopButtonsH;
using PriroRel.UIEpg;
using UIC.Actions;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.OSD;
using UIC.RightSide;
using UIC.UIElementModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace PriroRel.App.Tests
{
    /// <summary>
    /// The left side and the lists: the guide opened from the OSD, its channel list and EPG
    /// panel, the EPG toolbar, and the channel search by digits.
    /// </summary>
    [Collection("Program")]
    public class LeftSideTests
    {
        /// <summary>
        /// xUnit runs the classes of the 'Program' collection one test at a time and gives them one
        /// shared fixture instance, so any state a test leaves behind is seen by the next test.
        /// </summary>
        readonly ProgramFixture _P;

        /// <summary>
        /// xUnit makes a new instance for each test, so this reset (popups closed, TV panel with no
        /// left side, first channel playing) runs before every test.
        /// </summary>
        public LeftSideTests(ProgramFixture p)
        {
            _P = p;
            ProgramFixture.Ui(() =>
            {
                PopupDialogsManager.CloseAll();
                _P.Window.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, null);
                Main.PlayChannel(Main.Channels[0]);
            });
            ProgramFixture.Ui(() => { });
        }

        [Fact]
        public void LeftMenu_OpensFromTheGuideBar_ItsMenuOpensAPageThatBackLeaves_AndClosesToTheTv()
        {
            OpenGuide();
            Assert.Equal(ELeftSideMode.Epg, _P.Window.LeftSideManager.LeftSideMode);
            // The always-true predicate only checks that some channel list is visible.
            Assert.Contains(Find<ChannelListOverListView>(), v => true);

            Tap(Find<TopButtonEpgPanelMenu>().Single());
            // The 'Channel format' row of the EPG panel menu is expected to open the radio format
            // page, whose texts include the signal line.
            Tap(Find<FocusableGrid>().Single(r => Texts(r).Contains("Channel format")));
            Assert.Equal(ELeftSideMode.CHANNEL_INFO__SELECT_RADIO_FORMAT, _P.Window.LeftSideManager.LeftSideMode);
            Assert.Contains("Signal: 80%, Quality: 70%", Texts(LeftPanel));

            Tap(Find<TextButtonView>().Single(b => b.Text == "Back"));
            Assert.Equal(ELeftSideMode.Epg, _P.Window.LeftSideManager.LeftSideMode);
            Assert.NotEmpty(Find<ChannelListOverListView>());

            // The to-TV button is expected to close the left side and leave the TV panel on the
            // right.
            Tap(Find<TopButtonEpgPanelToTV>().Single());
            Assert.Equal(ELeftSideMode.None, _P.Window.LeftSideManager.LeftSideMode);
            Assert.Equal(ERightSideMode.TvPanel, _P.Window.RightSideManager.RightSideMode);
            ProgramFixture.Ui(() => Assert.False(LeftPanel.IsVisible));
        }

        [Fact]
        public void ChannelList_ShowsTheEnginesChannelsWithTheirProgrammeOnAir_AndATapPlaysOne()
        {
            OpenGuide();
            var list = Find<ChannelListOverListView>().Single();
            var rows = Rows(list);
            // Each row shows the channel's number and caption, then the programme on air; channel
            // 3 has no programme and so no progress bar.
            Assert.Equal(new[] { "1 News", "Morning show" }, rows[0].Texts);
            Assert.Equal(new[] { "2 Music", "Hits" }, rows[1].Texts);
            Assert.Equal(new[] { "3 Broken" }, rows[2].Texts);
            var onAir = EPG.EpgInstance.MainStorage.GetChannel(Main.Channels[0].m_ID).Events[0];
            // The expected progress is the elapsed share of the on-air event, in percent: 30 of 60
            // minutes gone gives 50. The shown value may be up to 2 below or 1 above it.
            double run = (DateTime.UtcNow - onAir.UtcTimeAsDT).TotalSeconds * 100 / (onAir.UtcEndTimeAsDT - onAir.UtcTimeAsDT).TotalSeconds;
            Assert.InRange(rows[0].Progress.Value, run - 2, run + 1);
            Assert.Null(rows[2].Progress);
            Assert.EndsWith("radio.png", rows[1].Logo);

            // Row 1 is channel 2, so tapping it is expected to play that channel and fill the EPG
            // list with its one event.
            TapRow(list, 1);
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            AssertEvents(new[] { "Hits" }, Rows(EpgList()));
        }

        [Fact]
        public void EpgList_ShowsTheEventsByDayOnTheOneOnAir_AndATapShowsItsDescription()
        {
            OpenGuide();
            var list = EpgList();
            var rows = Rows(list);
            DateTime now = DateTime.UtcNow;
            // The first row is a day header showing the local date of the time 30 minutes from
            // now, in 'ddd, yyyy MMM d' form.
            Assert.Equal(now.AddMinutes(30).ToLocalTime().ToString("ddd, yyyy MMM d"), rows[0].Texts[0]);
            AssertEvents(new[] { "Morning show", "Weather", "Sport" }, rows);
            // rows[1] is the first event under the header; it is the one on air and so is
            // selected.
            Assert.True(rows[1].Selected);

            // GotoUtcTime is expected to select the event at the given time, here Sport at now
            // plus 65 minutes.
            ProgramFixture.Ui(() => ((EpgListPanel)((RightSideForms.RightSideManagerForms)_P.Window.RightSideManager).UiFragment).GotoUtcTime(now.AddMinutes(65)));
            Assert.EndsWith("Sport", Rows(list).Single(r => r.Selected).Texts[0]);

            // Tapping an event opens its description dialog without leaving Epg mode, and the
            // description follows a line break.
            TapRow(list, 1);
            Assert.Equal(ELeftSideMode.Epg, _P.Window.LeftSideManager.LeftSideMode);
            var texts = Texts(PopupDialogsManager.GetTopOpenedDialog());
            Assert.Contains(texts, t => t.EndsWith("Morning show"));
            Assert.Contains(texts, t => t.EndsWith("\nGuests talk"));
        }

        [Fact]
        public void EpgList_ARowsContextMenuIsItsProgrammesMenu()
        {
            var menus = new AttachedMenus();
            // API.Menus._m is replaced with AttachedMenus for this test. The finally block puts
            // the previous value back even when an assert fails, because the other tests share it.
            UIC.PlatformDepended.API.Menus._m = menus;
            try
            {
                OpenGuide();
                var list = EpgList();
                AssertEvents(new[] { "Morning show", "Weather", "Sport" }, Rows(list));
                List<string> items = null;
                // Calls the opening handler recorded for row 1's cell view and reads its menu
                // items: the programme's name, then Description and Record.
                ProgramFixture.Ui(() => items = menus.Attached[((ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[1]).View]().List.Select(i => i.Text).ToList());
                Assert.Equal(new[] { "Morning show", "Description", "Record" }, items);
            }
            finally
            {
                UIC.PlatformDepended.API.Menus._m = menus.Platform;
            }
        }

        /// <summary>
        /// The platform's menus, keeping the context menu that each view is given.
        /// </summary>
        class AttachedMenus : UIC.PlatformDepended.IMenus
        {
            /// <summary>
            /// The field initializer runs at new AttachedMenus(), before the swap, so Platform
            /// keeps the previous value and each call is passed on to it.
            /// </summary>
            public readonly UIC.PlatformDepended.IMenus Platform = UIC.PlatformDepended.API.Menus._m;
            public readonly Dictionary<object, ContextMenuOpeningHandler> Attached = new Dictionary<object, ContextMenuOpeningHandler>();
            /// <summary>
            /// Only the last handler given for a view is kept.
            /// </summary>
            public override void InitContextMenu(object v, ContextMenuOpeningHandler onOpening) { Attached[v] = onOpening; Platform.InitContextMenu(v, onOpening); }
            public override void ShowContextMenu(UIC.MenuModels.UicMenuItemList list, UIC.AppWindows.AppWindow wnd, BaseEngine.GraphID id, object oview, UIC.ChannelList.ChannelListModel modelOrNull, double x, double y) { Platform.ShowContextMenu(list, wnd, id, oview, modelOrNull, x, y); }
            public override void OnMainFormInit() { Platform.OnMainFormInit(); }
        }

        [Fact]
        public void EpgToolbar_SearchShowsTheMatchingEventsUntilItCloses()
        {
            OpenGuide();
            var search = Find<TopButtonEpgPanelSearch>().Single();
            Tap(search);
            // The search box is the only visible NativeEntry with a positive WidthRequest.
            var box = Find<NativeEntry>().Single(e => e.WidthRequest > 0);
            ProgramFixture.Ui(() =>
            {
                // Setting Text and sending Completed runs the search; 'talk' is expected to match
                // Morning show alone, whose description includes 'Guests talk'.
                box.Text = "talk";
                ((IEntryController)box).SendCompleted();
            });
            AssertEvents(new[] { "Morning show" }, Rows(EpgList()));

            // A second tap closes the search, and the list is expected to show all three events
            // again.
            Tap(search);
            Assert.Equal(3, Rows(EpgList()).Count(r => !r.IsDayHeader));
        }

        [Fact]
        public void ChannelSearch_TypedDigitsPlayTheChannelOfThatNumber_AnUnknownNumberNone()
        {
            // The digit 2 opens the search and finds channel 2, and ENTER then plays it.
            Key(MyKeycode.DIGIT_2);
            Assert.Equal("Music", _P.Window.AppWindowSearchManager.FoundChannel.m_Caption);
            Key(MyKeycode.ENTER);
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);

            // 9 matches no channel, so ENTER keeps channel 2 playing and closes the search.
            Key(MyKeycode.DIGIT_9);
            Assert.Null(_P.Window.AppWindowSearchManager.FoundChannel);
            Key(MyKeycode.ENTER);
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            Assert.False(_P.Window.AppWindowSearchManager.IsSearchModeVisible());
        }

        [Fact]
        public void ChannelSearch_BackTakesTheLastDigitAway()
        {
            // The digits add up to 13, which no channel has. Each BACK removes the last digit: the
            // first leaves 1 (News), and the second empties the search and hides it.
            Key(MyKeycode.DIGIT_1);
            Key(MyKeycode.DIGIT_3);
            Assert.Null(_P.Window.AppWindowSearchManager.FoundChannel);
            Key(MyKeycode.BACK);
            Assert.Equal("News", _P.Window.AppWindowSearchManager.FoundChannel.m_Caption);
            Key(MyKeycode.BACK);
            Assert.False(_P.Window.AppWindowSearchManager.IsSearchModeVisible());
        }

        [Fact]
        public void EpgList_OfAChannelWithoutGuide_ShowsNoEventsAndTheListsMarkTheChannelPlaying()
        {
            OpenGuide();
            var channels = Find<ChannelListOverListView>().Single();
            // Row 2 is channel 3, which has no guide. The EPG list then holds a single 'No EPG
            // events' row, and tapping that row opens no dialog.
            TapRow(channels, 2);
            var rows = Rows(EpgList());
            Assert.Equal(new[] { "No EPG events" }, rows.Single().Texts);
            TapRow(EpgList(), 0);
            Assert.Null(PopupDialogsManager.GetTopOpenedDialog());
            // Marked comes from the first label's colour in Rows; only the third row, the playing
            // channel's, is expected to be marked.
            Assert.Equal(new[] { false, false, true, false }, Rows(channels).Select(r => r.Marked));
        }

        [Fact]
        public void EpgList_GoesToTheNearestEventOfATimeOutsideTheGuide()
        {
            OpenGuide();
            var panel = (EpgListPanel)((RightSideForms.RightSideManagerForms)_P.Window.RightSideManager).UiFragment;
            // A time a day before the guide selects its first event, and a time a day after
            // selects its last.
            ProgramFixture.Ui(() => panel.GotoUtcTime(DateTime.UtcNow.AddDays(-1)));
            Assert.EndsWith("Morning show", Rows(EpgList()).Single(r => r.Selected).Texts[0]);
            ProgramFixture.Ui(() => panel.GotoUtcTime(DateTime.UtcNow.AddDays(1)));
            Assert.EndsWith("Sport", Rows(EpgList()).Single(r => r.Selected).Texts[0]);
        }

        [Fact]
        public void LeftMenu_RebuiltInPlace_ShowsItsNewListWhichMarksTheChannelPlayed()
        {
            OpenGuide();
            // The channel list is found again after the menu panel is rebuilt, so the asserts run
            // on the new list.
            ProgramFixture.Ui(() => _P.Window.LeftSideManager.UpdateMenuPanelView());
            var channels = Find<ChannelListOverListView>().Single();
            TapRow(channels, 1);
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            Assert.Equal(new[] { false, true, false, false }, Rows(channels).Select(r => r.Marked));
        }

        [Fact]
        public void PageButtons_TheSecondCustomButtonIsItsOwn_AndBackGoesBackBeforeThePageIsKept()
        {
            // InfoAndAbout is opened first, so the left side is not None before Cancel is tapped.
            ProgramFixture.Ui(() => _P.Window.IUIMainApi_SwitchMode(ELeftSideMode.InfoAndAbout, ERightSideMode.TvPanel, null));
            Grid grid = null;
            ProgramFixture.Ui(() =>
            {
                grid = new Grid();
                // The page's buttons as a page makes them while the wrapper does not hold it yet.
                var wrapper = new UICLeftMenuFormsWrapper(new DlgPanelInitParams(), ELeftSideMode.PopupMessageBox, false, _P.Window);
                var page = new MessageBoxDlgPanel(new DlgPanelsFactory.CreateParams(ELeftSideMode.PopupMessageBox, null, null, null, _P.Window, false, -1));
                // AddButtonsPanelToView is expected to give the page's OK and Cancel, then the
                // custom Menu and More. SetButtonText then renames the second custom button, so
                // the grid reads OK, Cancel, Menu, Second.
                wrapper.ButtonsPanel.AddButtonsPanelToView(new MyGridGroupVert(grid), page, null, "Menu", "More");
                wrapper.SetButtonText(ELeftSideDialogButton.SecondOptionMenu, "Second");
            });
            Assert.Equal(new[] { "OK", "Cancel", "Menu", "Second" }, Texts(grid));
            TextButtonView cancel = null;
            ProgramFixture.Ui(() => cancel = ProgramFixture.Visible(grid).OfType<TextButtonView>().Single(b => b.Text == "Cancel"));
            // Cancel is expected to close the left side to None.
            Tap(cancel);
            Assert.Equal(ELeftSideMode.None, _P.Window.LeftSideManager.LeftSideMode);
        }

        [Fact]
        public void RadioButtonsPanel_SizedTwiceBeforeItsButtonsAreMade_MakesThemOnce()
        {
            ProgramFixture.Ui(() => _P.Window.OSD.Show(EOSDMode.ManualChannelInfo));
            ButtonsPanelForRadio once = null, twice = null;
            ProgramFixture.Ui(() =>
            {
                // One panel is laid out once at 1000 wide, and the other at 900 and then 1000.
                // After two more Ui passes both are expected to hold the same number of buttons.
                once = new ButtonsPanelForRadio(_P.Window, false, true);
                once.RootLayout.Layout(new Rectangle(0, 0, 1000, 64));
                twice = new ButtonsPanelForRadio(_P.Window, false, true);
                twice.RootLayout.Layout(new Rectangle(0, 0, 900, 64));
                twice.RootLayout.Layout(new Rectangle(0, 0, 1000, 64));
            });
            ProgramFixture.Ui(() => { });
            ProgramFixture.Ui(() =>
            {
                Assert.NotEmpty(once.ButtonsLayout.Children);
                Assert.Equal(once.ButtonsLayout.Children.Count, twice.ButtonsLayout.Children.Count);
            });
        }

        [Fact]
        public void LeftCaption_InRightMenuModeLeavesItsBorderOut_AndItsSearchTakesTheKeyboardsDigits()
        {
            double width = 0, padding = 0;
            ChannelSearchManagerForms search = null;
            ProgramFixture.Ui(() =>
            {
                // RightMenuMode is on only while the caption is built, so only its construction
                // sees it.
                UIC.Options.RightMenuMode = true;
                var caption = new LeftSideCaptionForms(new StackLayout(), _P.Window, false, false, ERightSideMode.EpgList);
                UIC.Options.RightMenuMode = false;
                caption.MainLayout.Layout(new Rectangle(0, 0, 400, 48));
                // Laid out 400 wide, the caption is expected to report LeftRightBorder as padding
                // and 400 less that border as its width.
                width = caption.GetWidth(out padding);
                // The caption's Layout is the window's LeftMenuPanelCaptionModel only while the
                // search manager is made, and is null again afterwards.
                _P.Window.LeftMenuPanelCaptionModel = caption.Layout;
                search = new ChannelSearchManagerForms();
                _P.Window.LeftMenuPanelCaptionModel = null;
            });
            Assert.Equal(UIC.Dimentions.LeftRightBorder, padding);
            Assert.Equal(400 - UIC.Dimentions.LeftRightBorder, width);

            // bIsPressent is static, so it is reset in finally. While it is true, digit 2 is
            // expected to be handled by the search and to find Music.
            PriroRel.Code.DFOS_VirtKeyboard.bIsPressent = true;
            try
            {
                Assert.True(search.OnKeyDown(MyKeycode.DIGIT_2, null));
                Assert.Equal("Music", search.FoundChannel.m_Caption);
            }
            finally
            {
                PriroRel.Code.DFOS_VirtKeyboard.bIsPressent = false;
            }
        }

        [Fact]
        public void RemoteDigitsHint_IsLaidOutAsAKeypad()
        {
            var keys = new string[4, 3];
            ProgramFixture.Ui(() =>
            {
                var grid = ProgramFixture.Visible(new RcNumberToolTipPanel().Create()).OfType<Grid>().First();
                foreach (View key in grid.Children)
                    keys[Grid.GetRow(key), Grid.GetColumn(key)] = ProgramFixture.Visible(key).OfType<CaptionLabel>().Single().Text;
            });
            // Cast<string> reads the 4x3 array row by row, so the sequence is 1 2 3, 4 5 6, 7 8 9,
            // then an empty cell, 0 and another empty cell.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", null, "0", null }, keys.Cast<string>());
        }

        // ---- what a user does and sees

        /// <summary>
        /// The channel info's guide bar, tapped: the guide on both sides.
        /// </summary>
        void OpenGuide()
        {
            ProgramFixture.Ui(() => _P.Window.OSD.Show(EOSDMode.ManualChannelInfo));
            // Taps the first visible progress bar that has a gesture recognizer, then lays the
            // page out at 1280x720 before the right side is checked and the lists are searched.
            Tap(Find<MyProgressBar>().First(b => b.GestureRecognizers.Count > 0));
            ProgramFixture.Ui(() => _P.Page.Layout(new Rectangle(0, 0, 1280, 720)));
            Assert.Equal(ERightSideMode.Epg, _P.Window.RightSideManager.RightSideMode);
        }

        View LeftPanel { get { return ((PanelsLayoutManagerForms)_P.Window.PanelsLayout)._LeftPanel.Root2; } }

        MyListView EpgList()
        {
            // Single throws unless exactly one visible list other than the channel list is found.
            return Find<MyListView>().Single(l => !(l is ChannelListOverListView));
        }

        List<T> Find<T>() where T : Element
        {
            List<T> res = null;
            // Visible is walked on the UI thread, and the matches are copied into a list before
            // returning.
            ProgramFixture.Ui(() => res = ProgramFixture.Visible(_P.Page).OfType<T>().ToList());
            return res;
        }

        static List<string> Texts(Element e)
        {
            List<string> res = null;
            // Null and empty texts are dropped, so only labels that show words are listed.
            ProgramFixture.Ui(() => res = ProgramFixture.Visible(e).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)).ToList());
            return res;
        }

        static void Tap(View v)
        {
            // Only the first TapGestureRecognizer fires, and First throws when the view has none.
            ProgramFixture.Ui(() => v.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(v));
            ProgramFixture.Ui(() => { });
        }

        /// <summary>
        /// A row tap as the platform's list reports it.
        /// </summary>
        static void TapRow(ListView list, int index)
        {
            // TemplatedItems[index] is the cell made for that row, and NotifyRowTapped gets both
            // the index and that cell.
            ProgramFixture.Ui(() => list.NotifyRowTapped(index, ((ITemplatedItemsView<Cell>)list).TemplatedItems[index]));
            ProgramFixture.Ui(() => { });
        }

        void Key(MyKeycode key)
        {
            ProgramFixture.Ui(() =>
            {
                // Each key is sent down and then up, so handlers acting on either event see it.
                _P.Window.DispatchKeyEvent(new UICKeyEventArgs(key, true));
                _P.Window.DispatchKeyEvent(new UICKeyEventArgs(key, false));
            });
            ProgramFixture.Ui(() => { });
        }

        /// <summary>
        /// The events' rows (but the day headers) show these programmes, after their start time.
        /// </summary>
        static void AssertEvents(string[] names, List<Row> rows)
        {
            // Day headers are left out before counting. EndsWith with a leading space compares the
            // name alone and not the time before it.
            var events = rows.Where(r => !r.IsDayHeader).ToList();
            Assert.Equal(names.Length, events.Count);
            for (int i = 0; i < names.Length; i++)
                Assert.EndsWith(" " + names[i], events[i].Texts[0]);
        }

        /// <summary>
        /// Progress and Logo stay null when the row has no progress bar or image. IsDayHeader is
        /// true only for EPG event rows flagged as day headers.
        /// </summary>
        class Row
        {
            public List<string> Texts;
            public int? Progress;
            public string Logo;
            public bool Selected, Marked, IsDayHeader;
        }

        /// <summary>
        /// The rows of a list as its cells show them.
        /// </summary>
        static List<Row> Rows(ListView list)
        {
            var res = new List<Row>();
            ProgramFixture.Ui(() =>
            {
                var items = (System.Collections.IList)list.ItemsSource;
                for (int i = 0; i < items.Count; i++)
                {
                    // Cell i is read together with item i of ItemsSource, so the two are expected
                    // to line up one for one. Marked compares the first label's colour with
                    // SecondColor.
                    View v = ((ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[i]).View;
                    var model = (UIC.UIElementModels.List.ListItemBaseModel)items[i];
                    res.Add(new Row
                    {
                        Texts = ProgramFixture.Visible(v).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)).ToList(),
                        Progress = ProgramFixture.Visible(v).OfType<MyProgressBar>().Select(b => (int?)b.Value100).FirstOrDefault(),
                        Logo = ProgramFixture.Visible(v).OfType<Image>().Select(im => im.Source?.ToString()).FirstOrDefault(),
                        Selected = list.SelectedItem == items[i],
                        Marked = ProgramFixture.Visible(v).OfType<Label>().First().TextColor == ProgSharedRes.MyColors.SecondColor,
                        IsDayHeader = (model as UIC.RightSide.UicEpg.EpgEventItemModel)?.Event.IsFakeEventForDayHeader == true,
                    });
                }
            });
            return res;
        }
    }
}
