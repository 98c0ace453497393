/*
 * Turns touch events into drags of the edge between the menu panel and the OSD. A Down within a
 * narrow zone at the menu edge records the start point. A Move past one dip starts the resize,
 * shows the resize cursor and calls OnBeginResize. Later moves turn the pointer position into a
 * menu fraction stored through DisplayState.SetMenuWidth. Up, Leave and a Cancel before dragging
 * end it. Portrait drags along Y; landscape drags along X, with the menu edge on the left or right
 * depending on RightMenuMode.
 */
using PriroRel.Code;
using UIC.AppWindows;

namespace PriroRel.MainForm
{
    internal class ResizeMenuPanel
    {
        /// <summary>
        /// Pushed means pressed in the zone but not yet past the move threshold; Moving means
        /// resizing is in progress.
        /// </summary>
        private enum EState { None, Pushed, Moving };
        private EState _State = EState.None;



        private FtvAppWindows.AppWindowForms OwnerAppWindow;

        private double _FirstX;
        private double _FirstY;
        /// <summary>
        /// Offset between the pointer and the panel edge at press time, added back in Resize so the
        /// edge does not jump to the finger.
        /// </summary>
        private double _DeltaSize;
        private const int MinDelta = 1;
        /// <summary>
        /// The grab zone is 2% of the parent's size, and the menu fraction never goes below 0.1.
        /// </summary>
        private const float Zone = 0.02f;
        private const float MIN = 0.1f;
        public ResizeMenuPanel(FtvAppWindows.AppWindowForms wnd)
        {
            OwnerAppWindow = wnd;
        }

        /// <summary>
        /// Only a drag that actually moved ends the layout's resize and resets the cursor; a plain
        /// press just clears the state.
        /// </summary>
        private void Finish()
        {
            if (_State == EState.Moving && OwnerAppWindow.FtvPanelsLayout != null)
            {
                OwnerAppWindow.FtvPanelsLayout.OnEndResize();
                OwnerAppWindow.FtvPanelsLayout.OwnerAppWindow.MouseManager.SetResizeCursor(false, this.OwnerAppWindow.DisplayState.IsPortrait);
            }
            _State = EState.None;

        }

        public bool IsMoving { get { return _State == EState.Moving; } }
        /// <summary>
        /// Handles touches only while the right side shows one of the listed menus; otherwise it
        /// returns false so the event goes elsewhere.
        /// </summary>
        public bool OnTouchEventDipIfNeed(float x, float y, UIC.Actions.EMyTouchAction act, bool force)
        {
            if (OwnerAppWindow.RightSideManager == null) return false;

            var mode = OwnerAppWindow.RightSideManager.RightSideMode;

            if (mode != UIC.RightSide.ERightSideMode.ChList
                && mode != UIC.RightSide.ERightSideMode.Applications
                && mode != UIC.RightSide.ERightSideMode.Favourites
                && mode != UIC.RightSide.ERightSideMode.Timers
                && mode != UIC.RightSide.ERightSideMode.Epg
                && mode != UIC.RightSide.ERightSideMode.Recordings
                && mode != UIC.RightSide.ERightSideMode.StreamSourceMenu)
                return false;


            return OnTouchEventDip(x, y, act, force);
        }

        public bool OnTouchEventDip(float x, float y, UIC.Actions.EMyTouchAction act, bool force)
        {
            if (OwnerAppWindow.FtvPanelsLayout == null) return false;
            if (!OwnerAppWindow.FtvPanelsLayout.IsResizePossible()) return false;

            switch (act)
            {
                case UIC.Actions.EMyTouchAction.Down:

                    // Down claims the event only inside the resize zone, or anywhere when forced.
                    if (IsResizeZone(x, y, force))
                    {
                        this._State = EState.Pushed;
                        _FirstX = x;
                        _FirstY = y;
                        return true;
                    }

                    return false;
                case UIC.Actions.EMyTouchAction.Move:

                    // A move of more than 1 dip along the drag axis starts resizing; for example,
                    // a press at x = 300 and a move to 301.5 in landscape.
                    if (_State == EState.Pushed)
                    {
                        bool b = false;



                        var bPortrait = OwnerAppWindow.DisplayState.IsPortrait;


                        if (bPortrait)
                        {
                            b = System.Math.Abs(_FirstY - y) > MinDelta;
                        }
                        else
                        {
                            b = System.Math.Abs(_FirstX - x) > MinDelta;
                        }

                        if (b)
                        {
                            _State = EState.Moving;

                            OwnerAppWindow.MouseManager.SetResizeCursor(true, bPortrait);

                            OwnerAppWindow.FtvPanelsLayout.OnBeginResize(true);
                        }
                    }

                    if (_State == EState.Moving)
                    {
                        Resize(x, y);
                    }

                    // Move reports the event as handled even when no press was recorded.
                    return true;
                case UIC.Actions.EMyTouchAction.Up:
                    this.Finish();
                    return true;
                case UIC.Actions.EMyTouchAction.Cancell:
                    // A Cancel during a drag is claimed and leaves the drag running; otherwise the
                    // press is dropped and false is returned.
                    if (_State == EState.Moving)
                    {
                        return true;
                    }
                    else
                    {
                        this.Finish();
                    }

                    break;
                case UIC.Actions.EMyTouchAction.Leave:
                    this.Finish();

                    break;
            }
            return false;
        }

        private void Resize(double x, double y)
        {
            if (OwnerAppWindow.FtvPanelsLayout == null) return;
            var ParentPanel = OwnerAppWindow.FtvPanelsLayout.MainRootLayout;
            double newSize = 0;
            // Portrait example: parent height 1000, menu top at 600, press at y = 605 gives a
            // delta of -5. A move to y = 505 gives 1000 - 500 = 500, a fraction of 0.5.
            if (this.OwnerAppWindow.DisplayState.IsPortrait)
            {
                newSize = ParentPanel.Height - (y + _DeltaSize);
                newSize = System.Math.Max(MIN, newSize / (float)ParentPanel.Height);
            }
            else
            {
                if (UIC.Options.RightMenuMode)
                {
                    // Right menu example: width 1200, menu X 840, press at 845 gives a delta of 5.
                    // A move to 745 gives 1200 - 740 = 460, a fraction of about 0.383.
                    newSize = ParentPanel.Width - (x - _DeltaSize);
                }
                else
                {
                    // Left menu example: menu width 360, press at 362 gives a delta of -2. A move
                    // to 482 gives 480, a fraction of 0.4 on a 1200 wide parent.
                    newSize = x + _DeltaSize;
                }

                // The fraction is only bounded below, at MIN; an upper bound is not applied here.
                newSize = System.Math.Max(MIN, newSize / (float)ParentPanel.Width);
            }

            UIC.DisplayState.SetMenuWidth(OwnerAppWindow, OwnerAppWindow.FtvPanelsLayout._MenuWithMode, (float)newSize);

            OwnerAppWindow.FtvPanelsLayout.PanelUserResizing();
        }

        private bool IsResizeZone(double x, double y, bool force)
        {

            if (OwnerAppWindow.FtvPanelsLayout == null) return false;

            var ParentPanel = OwnerAppWindow.FtvPanelsLayout.MainRootLayout;

            var LeftPanel = OwnerAppWindow.FtvPanelsLayout._LeftPanel.Root2;

            if (LeftPanel == null) return false;
            if (OwnerAppWindow.FtvPanelsLayout.OwnerAppWindow.DisplayState.IsPortrait)
            {
                // force bypasses the zone test. Otherwise the press must be below the menu's top
                // edge by less than 2% of the height, for example under 20 dip on a 1000 dip
                // parent.
                if (force || y > LeftPanel.Y
                       && y - LeftPanel.Y < ParentPanel.Height * Zone)
                {
                    _DeltaSize = LeftPanel.Y - y;
                    return true;
                }
                else return false;
            }
            else
            {
                if (UIC.Options.RightMenuMode)
                {
                    // The right menu's edge is its X position; a press within 2% of the width on
                    // either side counts.
                    if (force || System.Math.Abs(x - LeftPanel.X) < ParentPanel.Width * Zone)
                    {
                        _DeltaSize = x - LeftPanel.X;
                        return true;
                    }
                    else return false;
                }
                else
                {


                    // The left menu's edge is taken at its width; a press within 2% of the parent
                    // width on either side counts.
                    if (force || System.Math.Abs(x - LeftPanel.Width) < ParentPanel.Width * Zone)
                    {
                        _DeltaSize = LeftPanel.Width - x;
                        return true;
                    }
                    else return false;
                }
            }
        }
    }



}
