using System;
using System.Collections.Generic;
using CPC.PlatformDepended;
using PriroRel.MyViews.Helpers;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.FtvAppWindows
{
    /// <summary>
    /// Which view of a window has the focus: the keys go to it, Enter clicks it, and the arrows
    /// it leaves move the focus to the nearest focusable view that way. The program's controls
    /// (views with a FormsMyControlHelper that is focusable) take the focus, and show it.
    /// </summary>
    class FocusManagerForms
    {
        readonly AppWindowForms _Wnd;
        View _Focused;

        public FocusManagerForms(AppWindowForms wnd)
        {
            _Wnd = wnd;
        }

        public static void DoRequestFocus(AppWindow wnd, View v)
        {
            var w = wnd as AppWindowForms;
            if (w != null && w.FocusManager != null)
                w.FocusManager.DoRequestFocus(v);
        }

        public void DoRequestFocus(View v)
        {
            if (v == _Focused)
                return;
            if (_Focused != null)
                FormsMyControlHelper.Get(_Focused)?.SetFocused(false);
            _Focused = v;
            if (v != null)
            {
                FormsMyControlHelper.Get(v)?.SetFocused(true);
                v.Focus();
            }
        }

        /// <summary>
        /// Focuses the view once what is queued on the UI thread ran, when it is in place.
        /// </summary>
        public void DoAsyncRequestFocus(View v)
        {
            Sync.UIRunAsync(() => DoRequestFocus(v));
        }

        /// <summary>
        /// The focus is about to go back to the view: it shows as focused at once, so the focus
        /// does not blink on the way there.
        /// </summary>
        public void ForecastSetFocus(View v)
        {
            FormsMyControlHelper.Get(v)?.SetFocused(true);
        }

        /// <summary>
        /// Gives the focus back to the view if it is still shown in the window; otherwise to the
        /// window's first focusable view.
        /// </summary>
        public void FindFocus(View v)
        {
            if (v != null && IsShown(v))
            {
                DoRequestFocus(v);
                return;
            }
            if (v != null)
                FormsMyControlHelper.Get(v)?.SetFocused(false);
            List<View> all = GetFocusable();
            DoRequestFocus(all.Count > 0 ? all[0] : null);
        }

        /// <summary>
        /// The views in parent go: if the focus is among them, no view has it any more.
        /// </summary>
        public void OnRemovedFocusedView(View parent)
        {
            for (Element e = _Focused; e != null; e = e.Parent)
                if (e == parent)
                {
                    DoRequestFocus(null);
                    return;
                }
        }

        public bool IsTextInFocus()
        {
            return _Focused is InputView && IsShown(_Focused);
        }

        /// <summary>
        /// A view has the focus and is still shown in the window.
        /// </summary>
        public bool IsReallyFocused()
        {
            return _Focused != null && IsShown(_Focused);
        }

        /// <summary>
        /// The focused view gets the key first. A key down it leaves: Enter clicks it, the
        /// arrows move the focus. ready tells whether a view had the focus.
        /// </summary>
        public bool MyKeyProcessor(UICKeyEventArgs args, out bool ready)
        {
            ready = IsReallyFocused();
            if (!ready)
                return false;
            FormsMyControlHelper helper = FormsMyControlHelper.Get(_Focused);
            if (helper != null && helper.RaiseMyKeyPress(args))
                return true;
            if (!args.bIsDown)
                return false;
            switch (args.UpdatedKey)
            {
                case MyKeycode.ENTER:
                    return helper != null && helper.DoClick();
                case MyKeycode.LEFT:
                    return DoFindLeft(false);
                case MyKeycode.RIGHT:
                    return DoFindRight(false);
                case MyKeycode.DPAD_UP:
                    return MoveFocus(0, -1);
                case MyKeycode.DPAD_DOWN:
                    return MoveFocus(0, 1);
            }
            return false;
        }

        /// <param name="toSide">To the left side (the menu) itself: its first view; otherwise the
        /// nearest view left of the focused one.</param>
        public bool DoFindLeft(bool toSide)
        {
            if (toSide)
                return FocusFirstIn(_Wnd.FtvPanelsLayout._LeftPanel.Root2);
            return MoveFocus(-1, 0);
        }

        /// <param name="toSide">To the right side (the OSD's panel) itself: its first view;
        /// otherwise the nearest view right of the focused one.</param>
        public bool DoFindRight(bool toSide)
        {
            if (toSide)
                return FocusFirstIn(_Wnd.FtvPanelsLayout._OsdParentPanel.Root2);
            return MoveFocus(1, 0);
        }

        bool FocusFirstIn(View side)
        {
            foreach (View v in GetFocusable())
                for (Element e = v; e != null; e = e.Parent)
                    if (e == side)
                    {
                        DoRequestFocus(v);
                        return true;
                    }
            return false;
        }

        /// <summary>
        /// To the focusable view whose centre lies that way from the focused one's, the nearest,
        /// a step across the way counting double.
        /// </summary>
        bool MoveFocus(int dx, int dy)
        {
            Point from = Centre(_Focused);
            View best = null;
            double bestDistance = double.MaxValue;
            foreach (View v in GetFocusable())
            {
                if (v == _Focused)
                    continue;
                Point c = Centre(v);
                double along = (c.X - from.X) * dx + (c.Y - from.Y) * dy;
                if (along <= 0)
                    continue;
                double across = Math.Abs((c.X - from.X) * dy) + Math.Abs((c.Y - from.Y) * dx);
                double distance = along + 2 * across;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = v;
                }
            }
            if (best == null)
                return false;
            DoRequestFocus(best);
            return true;
        }

        Point Centre(View v)
        {
            Point p = _Wnd.GetWindowPositionOrView(v);
            return new Point(p.X + v.Width / 2, p.Y + v.Height / 2);
        }

        /// <summary>
        /// The window's shown focusable views, in the order of the tree.
        /// </summary>
        List<View> GetFocusable()
        {
            var res = new List<View>();
            Collect(_Wnd.FtvPanelsLayout.MainRootLayout, res);
            return res;
        }

        static void Collect(Element e, List<View> res)
        {
            var v = e as View;
            if (v != null)
            {
                if (!v.IsVisible)
                    return;
                FormsMyControlHelper helper = FormsMyControlHelper.Get(v);
                if (helper != null && helper.IsFocusable)
                    res.Add(v);
            }
            foreach (Element child in ((IElementController)e).LogicalChildren)
                Collect(child, res);
        }

        /// <summary>
        /// The view and the layouts it lies in are visible, up to the window's root.
        /// </summary>
        bool IsShown(View v)
        {
            View root = _Wnd.FtvPanelsLayout.MainRootLayout;
            for (Element e = v; e != null; e = e.Parent)
            {
                var ve = e as VisualElement;
                if (ve != null && !ve.IsVisible)
                    return false;
                if (e == root)
                    return true;
            }
            return false;
        }
    }
}
