using System;
using PriroRel.MyViews;
using PriroRel.MyViews.CLOLV;
using PriroRel.MyViews.UIEpg;
using UIC;
using UIC.ChannelList;
using UIC.RightSide.UicEpg;
using UIC.UIElementModels;

namespace PriroRel.UIElements
{
    /// <summary>
    /// Makes the program's list views: the native WPF lists where a WPF application runs the
    /// page (their templates are in its resources), the portable Forms lists elsewhere.
    /// </summary>
    class ProgTVUIElementsFactory : IUIElementsFactory
    {
        public IEpgListView CreateEpgListView(EpgListModel model, bool forceShowDescription)
        {
            if (IsWpfApplicationRunning())
            {
                WPF.Renderers.ListTemplates.AddToApplication();
                return new NativeEpgEventsListView2(model);
            }
            return new EpgEventsListView(model, model.OwnerAppWindow, forceShowDescription);
        }

        public object CreateChannelListView(ChannelListModel model)
        {
            if (IsWpfApplicationRunning())
            {
                WPF.Renderers.ListTemplates.AddToApplication();
                return new NativeChannelListView(model);
            }
            return new ChannelListOverListView(model);
        }

        /// <summary>
        /// Looked up by name, as the platform may have no WPF at all.
        /// </summary>
        static bool IsWpfApplicationRunning()
        {
            Type app = Type.GetType("System.Windows.Application, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35", false);
            return app != null && app.GetProperty("Current").GetValue(null) != null;
        }
    }
}
