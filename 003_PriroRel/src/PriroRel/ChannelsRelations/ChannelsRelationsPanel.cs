using System.Linq;
using BaseTypes;
using CPC.Engines;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.OSD.ChannelInfo;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.ChannelsRelations
{
    /// <summary>
    /// The channels related to a channel (the one the page was opened on, else the one playing):
    /// the other channels of its kind, TV with TV and radio with radio, in number order. A tap on
    /// one plays it.
    /// </summary>
    class ChannelsRelationsPanel : BaseRightSideUiFragmentForms
    {
        readonly Channel _Channel;
        internal readonly StackLayout _List = new StackLayout();

        public ChannelsRelationsPanel(AppWindow wnd, DlgPanelInitParams imps) : base(wnd)
        {
            object p = imps != null ? imps.ObjectParam : null;
            _Channel = p as Channel ?? (p is ChList.Node ? ((ChList.Node)p).Channel : null) ?? CurrentChannelStore.UI_GetCurrent_Channel();
        }

        public override View CreateView(MyBundle state)
        {
            var root = new StackLayout { Padding = new Thickness(Dimentions.LeftRightBorder), VerticalOptions = LayoutOptions.FillAndExpand };
            root.Children.Add(new CaptionLabel { Text = ChannelInfoFunctions.PrepareChannelCaption(_Channel) });
            if (_Channel != null)
                foreach (Channel ch in Main.Channels.Where(c => c != _Channel && c.m_bRadio == _Channel.m_bRadio).OrderBy(c => c.m_Number))
                {
                    var row = new DescriptionLabel { Text = ChannelInfoFunctions.PrepareChannelCaption(ch) };
                    row.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Main.PlayChannel(ch)) });
                    _List.Children.Add(row);
                }
            root.Children.Add(new ScrollView { Content = _List, VerticalOptions = LayoutOptions.FillAndExpand });
            return root;
        }
    }
}
