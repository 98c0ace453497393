/*
 * Shows a compact channel panel for an Android picture-in-picture window: the current channel
 * caption, the current programme text and a one-line status. CreateView builds the three-row grid,
 * fills it, subscribes to channel and active-telecast changes, and starts a one-second timer that
 * refreshes the status line. Each label update is posted to the UI thread and runs under
 * lock(this) only while bTerminated is false. OnBeforeDestroyView sets that flag, then stops the
 * timer and unsubscribes under the same lock, so posts that arrive after destruction change
 * nothing.
 */
namespace PriroRel.RightSideForms
{
	using PriroRel.MyViews;
	using CPC;
	using CPC.PlatformDepended;
	using CPC.Engines;
	using EPG.Data;
	using EPG;
	using System;
	using System.Timers;
	using Tools;
	using UIC;
	using UIC.UIElementModels;
	using UIC.AppWindows;
	using UIC.OSD.ChannelInfo;
	using Xamarin.Forms;
	using ProgSharedRes;

	class SmallestInfoForAndroidPiPForms : BaseRightSideUiFragmentForms
	{
		CaptionLabel _Caption = new CaptionLabel();
		DescriptionLabel _Description = new DescriptionLabel();
		DescriptionLabel _StatusLine = new DescriptionLabel();

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimer posts its label
		/// changes to the UI thread instead of setting them directly.
		/// </summary>
		System.Timers.Timer _Timer = new Timer();
		/// <summary>
		/// Set once in OnBeforeDestroyView and checked inside every posted UI update.
		/// </summary>
		private bool bTerminated = false;
		public bool IsFileMode => HybridTimeShift._m.IsFile2;

		public SmallestInfoForAndroidPiPForms(AppWindow wnd) : base(wnd) { }

		public override View CreateView(MyBundle state)
		{
			var grd = new Grid();
			grd.Padding = new Thickness(Dimentions.LabelLeft);
			grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			grd.VerticalOptions = LayoutOptions.FillAndExpand;
			_Caption.FontSize = Dimentions.Font_Medium;
			_Caption.MaxLines = 2;
			_Caption.Text = ChannelInfoFunctions.PrepareChannelCaption(CurrentChannelStore.UI_GetCurrent_Channel());
			FrameworkConverter.GridAdd(grd, _Caption, 0, 0);

			_Description.FontSize = Dimentions.Font_Small;
			_Description.MaxLines = 3;
			FrameworkConverter.GridAdd(grd, _Description, 0, 1);

			_StatusLine.FontSize = Dimentions.Font_Small;
			_StatusLine.TextColor = MyColors.ThirdColor;
			_StatusLine.MaxLines = 1;
			FrameworkConverter.GridAdd(grd, _StatusLine, 0, 2);

			UpdateDescriptionText();
			CurrentChannelStore.CurrentChannelChanged += CurrentChannelChanged;
			EpgInstance.MainStorage.ActiveTelecastChanged += OnActiveTelecastChanged;

			_Timer.Interval = 1000;
			_Timer.Elapsed += OnTimer;
			_Timer.Start();

			return grd;
		}

		public override void OnBeforeDestroyView()
		{
			bTerminated = true;
			lock (this)
			{
				_Timer.Stop();
				_Timer.Dispose();
				CurrentChannelStore.CurrentChannelChanged -= CurrentChannelChanged;
				EpgInstance.MainStorage.ActiveTelecastChanged -= OnActiveTelecastChanged;
				base.OnBeforeDestroyView();
			}
		}

		private void UpdateDescriptionText()
		{
			// PreData
			string curString;
			UICurrentEventEx prev, cur, next;
			Boolean NextIsUncertain;
			string tmStr;
			// Only curString, the current event text, is used from the guide data; it is computed
			// on the calling thread and then handed to the UI thread.
			ChannelInfoFunctions.PrepareGuide(null, System.DateTime.MinValue, null, false, out prev, out cur, out next, out NextIsUncertain, out curString, out tmStr);
			Sync.UIRunAsync(() =>
			{
				lock (this)
				{
					if(!bTerminated)
						_Description.Text = curString;
				}
			});
		}

		private void OnActiveTelecastChanged(EpgDataStorage storage, EpgDataChangedEventArgs e)
		{
			UpdateDescriptionText();
		}

		private void CurrentChannelChanged(SetChannelParams scp)
		{
			// The caption text comes from the channel carried in the change params, not from a new
			// lookup in the store.
			Sync.UIRunAsync(() => { 
				lock (this)
				{
					if (!bTerminated)
						_Caption.Text = ChannelInfoFunctions.PrepareChannelCaption(scp.Channel);
				}
			});
			UpdateDescriptionText();
		}

		private void OnTimer(object source, EventArgs e)
		{
			var gs = GraphStatus.g_CurrentStatus;
			// With no graph status the status text is empty, so the line falls back to the time
			// display below.
			var stateTxt = gs != null ? gs.GetNetworkConnectionStatusAsText(IsFileMode) : "";
			var error = gs != null && gs.IsError;
			if (string.IsNullOrEmpty(stateTxt))
			{
				string durStr = "";
				string curStr = "";
				curStr = TimeFormat.FlexTimeStringLocal(ChannelTime.FileDateTime2TimeSpan(ChannelTime.UtcNow()));
				if (IsFileMode)
				{
					// In file mode the status becomes current time, a slash, then duration;
					// durations under one hour use minutes and seconds (e.g. 45 min), longer ones
					// use the 24-hour long format (e.g. 2 h).
					var dur = HybridTimeShift._m.UtcEndTime - HybridTimeShift._m.UtcBeginTime;
					durStr = dur < TimeSpan.FromHours(1) ? TimeFormat.DurationStringMinAndSeconds(dur) : TimeFormat.LongTimeStringLocal24(dur);
					stateTxt = curStr + "/" + durStr;
				}
			}
			Sync.UIRunAsync(() =>
			{
				lock (this)
				{
					if (!bTerminated)
					{
						// The line shows ErrorColor while the graph reports an error and
						// ThirdColor otherwise.
						_StatusLine.TextColor = error ? MyColors.ErrorColor : MyColors.ThirdColor;
						_StatusLine.Text = stateTxt;
					}
				}
			});
		}
	}
}
