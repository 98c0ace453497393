/*
 * Lays out video panels. The first entry in _VideoPanels is the main panel with zero margins, and
 * each later entry is a picture-in-picture tile placed by margins, stacked upward from the lower
 * right. Most members are empty virtual hooks for subclasses. ResizeVideoPanels calls
 * UpdatePaddingForAllVideoPanels only when panels exist, and it logs any exception instead of
 * passing it on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using UIC;
using Xamarin.Forms;

namespace PriroRel.RightSideForms
{
	public class VideoPanelsLayoutManagerBase : ITvPosition
	{
		public UIC.AppWindows.AppWindow OwnerAppWindow;

		protected View _OsdParentPanel;

		protected Xamarin.Forms.Color _MainVideoPanelColor = ProgSharedRes.MyColors.Black;
		
		protected StackLayout _AdditionVideoLayout;
		internal List<View> _VideoPanels = new List<View>();
		
		/// <summary>
		/// A tile's height is 22% of the screen height.
		/// </summary>
		protected const double PIP_Scale = 0.22;

		/// <summary>
		/// The tile's width-to-height ratio, 16:9.
		/// </summary>
		protected const double PIP_FixedRatio = 1.7777777777777777;
		/// <summary>
		/// The gap below the lowest tile, as a fraction of the screen height.
		/// </summary>
		protected const double PIP_BottomPadding = 0.22;
		protected double PIP_Spacing { get { return Dimentions.VerticalDivForElements; } }
		protected double PIP_RightPadding { get { return Dimentions.VerticalGroupsDiv / 2; } }

		public VideoPanelsLayoutManagerBase(UIC.AppWindows.AppWindow w)
		{
			OwnerAppWindow = w;
		}

		/// <summary>
		/// Returns the first panel, or null when the list is empty.
		/// </summary>
		internal virtual View ViewVideoPanelForWindowDeltaSize()
		{
			if (_VideoPanels.Count > 0)
				return _VideoPanels[0];
			else
				return null;
		}

		/// <summary>
		/// Index 0 fills the parent. For later indexes, each step raises the tile by its height
		/// plus the spacing. Example: a 1920x1080 dip screen at index 1 gives height 237.6 and
		/// width 422.4. The top margin is 604.8 minus the spacing and VerticalGroupsDiv, and the
		/// bottom margin is 1080 minus the top margin minus 237.6. The left margin is 1920 minus
		/// 422.4 minus the right padding, which keeps the tile's width at 422.4.
		/// </summary>
		protected void UpdateVideoPanelPadding(View vpanel, int index)
		{
			var displayState = OwnerAppWindow.DisplayState;

			double vpHeightInDip = displayState.ScreenHeightDip;
			double vpWidthInDip = displayState.ScreenWidthDip;
			
			if(index == 0)
			{
				vpanel.Margin = new Thickness(0);
				return;
			}
			
			double heightInDip = displayState.ScreenHeightDip * PIP_Scale;
			double widthInDip = heightInDip * PIP_FixedRatio;

			double vImp = Dimentions.VerticalGroupsDiv;

			double bottom = PIP_BottomPadding * displayState.ScreenHeightDip;

			// The top and bottom margins together with the height add up to the screen height.
			double topMargin = displayState.ScreenHeightDip - bottom - ((heightInDip + PIP_Spacing) * index) - vImp;
			double bottomMargin = displayState.ScreenHeightDip - topMargin - heightInDip;

			vpanel.Margin = new Thickness(displayState.ScreenWidthDip - widthInDip - PIP_RightPadding, topMargin, PIP_RightPadding, bottomMargin);

			vpHeightInDip = vpHeightInDip - vpanel.Margin.VerticalThickness;
			vpWidthInDip = vpWidthInDip - vpanel.Margin.HorizontalThickness;
		}

		public virtual View GetMainVideoPanel() { return null; }

		public virtual void UpdatePaddingForAllVideoPanels() { }

		public void ResizeVideoPanels()
		{
			try
			{
				if (_VideoPanels.Count > 0)
				{
					UpdatePaddingForAllVideoPanels();
				}
			}
			catch(Exception ex)
			{
				CPC.UILog.Log("ResizeVideoPanels crash! " + ex.ToString());
			}
		}


		public virtual void SetupVideoPanel(View v, int index, UIC.MultiChannel.ProgTVMultiChannelManager.IPlaybackPanelBase vw) { }

		public virtual void SetMainVideoPanelColor(Xamarin.Forms.Color c) {}

		public virtual void SetVideoPanelIndex(View v, int index, UIC.MultiChannel.ProgTVMultiChannelManager.IPlaybackPanelBase vw, bool isCreate) { }

		public virtual void RemoveVideoPanel(View v) { }


		public virtual void ITvPosition_Set(Grid parent) { }
		public virtual void ITvPosition_Reset() { }

		public virtual void ITvPosition_SetMargin(Thickness m) { }
	}
}
