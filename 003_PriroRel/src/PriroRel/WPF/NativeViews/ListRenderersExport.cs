// The renderers of the native lists, which the WPF platform finds by these attributes.
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(PriroRel.MyViews.NativeChannelListView), typeof(PriroRel.WPF.NativeViews.NativeChannelListViewRenderer))]
[assembly: ExportRenderer(typeof(PriroRel.MyViews.UIEpg.NativeEpgEventsListView), typeof(PriroRel.WPF.NativeViews.NativeEpgEventsListViewRenderer))]
