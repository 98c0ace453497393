using BaseEngine;
using CPC.Engines;
using CPC.Loc;
using UIC.AppWindows;
using UIC.OSD;

namespace UIC.MenuModels.PopupContextMenus
{
    /// <summary>
    /// The context menu of the picture: the main graph's, and a picture-in-picture graph's.
    /// </summary>
    public static class ProgDvbVideoContextMenu
    {
        /// <summary>
        /// Mute (checked while the sound is off), the recording of the graph, and the OSD panels of
        /// the picture: zoom, brightness, all its colours and the programme's information.
        /// </summary>
        public static UicMenuItemList CreateMain(AppWindow wnd, GraphID graphID)
        {
            var list = new UicMenuItemList(wnd);
            list.Add(new UicMenuItem(g.GetString("Menu_Mute"), () => Audio._m.SetMute(!Audio._m.bMute))
            {
                IsCheckable = true,
                Checked = Audio._m.bMute
            });
            AddRecordItem(list, FindGraph(graphID));
            list.Add(g.GetString("Menu_Zoom"), () => wnd.OSD.Show(EOSDMode.Zoom));
            list.Add(g.GetString("Menu_Brightness"), () => wnd.OSD.Show(EOSDMode.ColorParameters));
            list.Add(g.GetString("Menu_Picture colours"), () => wnd.OSD.Show(EOSDMode.ManualColorParameters));
            list.Add(g.GetString("Menu_Programme info"), () => wnd.OSD.Show(EOSDMode.GuideInfo));
            return list;
        }

        /// <summary>
        /// The recording of the graph; the sound belongs to the main picture.
        /// </summary>
        public static UicMenuItemList CreatePip(AppWindow wnd, GraphID graphID)
        {
            var list = new UicMenuItemList(wnd);
            AddRecordItem(list, FindGraph(graphID));
            return list;
        }

        /// <summary>
        /// The engine's graph of that ID, or null when it has none.
        /// </summary>
        static Graph FindGraph(GraphID graphID)
        {
            Graph graph = Main.GetCurrentGraph();
            return graph != null && graph.ID.Equals(graphID) ? graph : null;
        }

        /// <summary>
        /// "Stop recording" while the graph records, else "Record"; nothing for no graph.
        /// </summary>
        internal static void AddRecordItem(UicMenuItemList list, Graph graph)
        {
            if (graph == null)
                return;
            if (graph.IsAnyRecordingInGraph() != null)
                list.Add(new UicMenuItem(g.GetString("Menu_Stop recording"), graph.StopRecord) { MenuLogos = UicMenuItem.EMenuLogos.Record });
            else
                list.Add(new UicMenuItem(g.GetString("Menu_Record"), graph.StartRecord) { MenuLogos = UicMenuItem.EMenuLogos.Record });
        }
    }
}
