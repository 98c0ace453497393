using PriroRel.MainForm;
using UIC.MultiChannel;
using Xamarin.Forms;

namespace PriroRel.RightSideForms
{
    /// <summary>
    /// The pictures lie lowest in the window's content row: a grid of the playing panels, with the
    /// OSD's and the menu's grid over it. The first panel is the main picture and fills the
    /// grid; the others are small pictures at its right.
    /// </summary>
    class VideoPanelsLayoutManagerWithLowChild : VideoPanelsLayoutManagerBase
    {
        readonly Grid _VideoLayout = new DefaultFrameworkGrid("VideoLayout");

        public VideoPanelsLayoutManagerWithLowChild(PanelsLayoutManagerForms plm)
            : base(plm.OwnerAppWindow)
        {
            _OsdParentPanel = plm._LeftSideAndOsdLayoutManager.LeftMenuAndOsdLayout;
            plm.RootLayout.GridAdd(_VideoLayout, 0, plm.RootLayoutLeftMenuAndOsdIndex);
            plm.RootLayout.GridAdd(_OsdParentPanel, 0, plm.RootLayoutLeftMenuAndOsdIndex);
        }

        public override View GetMainVideoPanel()
        {
            return _VideoPanels.Count > 0 ? _VideoPanels[0] : null;
        }

        public override void UpdatePaddingForAllVideoPanels()
        {
            for (int i = 0; i < _VideoPanels.Count; i++)
                UpdateVideoPanelPadding(_VideoPanels[i], i);
        }

        public override void SetupVideoPanel(View v, int index, ProgTVMultiChannelManager.IPlaybackPanelBase vw)
        {
            SetVideoPanelIndex(v, index, vw, true);
        }

        /// <summary>
        /// Puts the panel at the index (0 is the main picture), adding it to the grid when it is
        /// new there.
        /// </summary>
        public override void SetVideoPanelIndex(View v, int index, ProgTVMultiChannelManager.IPlaybackPanelBase vw, bool isCreate)
        {
            _VideoPanels.Remove(v);
            index = System.Math.Max(0, System.Math.Min(index, _VideoPanels.Count));
            _VideoPanels.Insert(index, v);
            if (!_VideoLayout.Children.Contains(v))
                _VideoLayout.Children.Add(v);
            v.BackgroundColor = _MainVideoPanelColor;
            UpdatePaddingForAllVideoPanels();
        }

        public override void RemoveVideoPanel(View v)
        {
            _VideoPanels.Remove(v);
            _VideoLayout.Children.Remove(v);
            UpdatePaddingForAllVideoPanels();
        }

        public override void SetMainVideoPanelColor(Color c)
        {
            _MainVideoPanelColor = c;
            View main = GetMainVideoPanel();
            if (main != null)
                main.BackgroundColor = c;
        }
    }
}
