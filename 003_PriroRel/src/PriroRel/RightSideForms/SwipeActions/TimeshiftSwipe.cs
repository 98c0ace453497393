/*
 * Turns a drag along one axis into timeshift position steps on the current window's OSD. Each move
 * is reported relative to the previous one, and release sends a final report.
 */
using UIC.AppWindows;

namespace PriroRel.RightSideForms.SwipeActions
{
	class TimeshiftSwipe : SwipeProcess
	{
		float _PrevXY;
		double _PrevValue;

		public TimeshiftSwipe(float x, float y, bool isVert) 
		{
			_IsVert = isVert;
			_PrevXY = isVert ? y : x;
			_PrevValue = _PrevXY;
		}

		public override void OnMove(float x, float y)
		{
			float curXY = _IsVert ? y : x;
			// The step since the last move is scaled by screen width even for vertical drags; for
			// example, width 1000 and a move from 400 to 450 gives 0.05.
			double dif = ((double)curXY - _PrevValue) / AppWindowsManager.CurrentWindow.DisplayState.ScreenWidthDip;

			if (AppWindowsManager.CurrentWindow.OSD != null)
				AppWindowsManager.CurrentWindow.OSD.TimeShiftTimeWindow.OnTimeshiftTouchPosition(false, dif);

			_PrevValue = curXY;
		}

		public override void OnFinish()
		{
			if (AppWindowsManager.CurrentWindow.OSD != null)
				AppWindowsManager.CurrentWindow.OSD.TimeShiftTimeWindow.OnTimeshiftTouchPosition(true, -1);
			
			base.OnFinish();
		}

		/// <summary>
		/// Cancel sends no final position report and skips the base call; it only calls the OSD's
		/// AfterSwipe.
		/// </summary>
		public override void OnCancel()
		{
			if (AppWindowsManager.CurrentWindow.OSD != null)
				AppWindowsManager.CurrentWindow.OSD.AfterSwipe();
		}
    }
}
