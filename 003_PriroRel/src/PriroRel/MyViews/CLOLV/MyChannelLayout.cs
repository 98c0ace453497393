/*
 * Builds the view for one channel entry in a channel list, with a Grid layout picked from the
 * static ChannelListOverListView._CreatingMode when the view is constructed. The constructor
 * places the logo, caption, description, attribute icons and guide progress bar for that mode,
 * then lays a touch background over every cell. It binds each child to properties of the
 * BindingContext. Taps and context-menu requests from the touch background's helper go to the
 * bound ChannelItemModel's ClickReceiver. A list-view subclass leaves out that click wiring, and
 * ChannelCellView wraps the subclass as a list cell.
 */
using ChList;
using PriroRel.MyViews.Helpers;
using JalneRia = ProgSharedRes;
using UIC;
using UIC.ChannelList;
using UIC.UIElementModels.List;
using Xamarin.Forms;
using static PriroRel.Code.FtvPopupMenus;
using CPC.Customization;

namespace PriroRel.MyViews.CLOLV
{
    class MyChannelLayout : Grid, IChannelListContextMenuOwner
    {
        /// <summary>
        /// Added after every other child and stretched over all rows and columns, so it sits above
        /// them and supplies the click and context-menu events.
        /// </summary>
        public TouchReceiverView _TouchBackground = new TouchReceiverView();
        public CaptionLabel _Caption = new CaptionLabel();
        DescriptionLabel _Description = new DescriptionLabel();
        Xamarin.Forms.Image _LogoView = new Xamarin.Forms.Image();
        /// <summary>
        /// Stays null in Page mode and in any mode that neither switch handles; the block that
        /// fills it checks for null first.
        /// </summary>
        StackLayout _AttrImagesFrameLayout;
        /// <summary>
        /// Created only when the mode is neither Page nor Extension.
        /// </summary>
        FormsMyProgressBar _GuideProgressBarView;

        public MyChannelLayout()
        {
            VerticalOptions = LayoutOptions.Fill;

            this.ColumnSpacing = 0;
            this.RowSpacing = 0;

            // This first switch builds the three-by-three grid for the two list modes. Those modes
            // then also pass through the second switch, which sets their logo size and caption
            // lines.
            switch (ChannelListOverListView._CreatingMode)
            {
                case ChannelItemBaseModel.EMode.ChannelListFromMenu:
                case ChannelItemBaseModel.EMode.Channels:

                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                    ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    ColumnDefinitions.Add(new ColumnDefinition { Width = UIC.Dimentions.ChannelAttrLogoSizeDip });

                    // GridAdd takes the column first and the row second, as the Page layout with
                    // one column and two rows shows. So the logo fills column 0 over rows 0–1, and
                    // the caption and description reach into column 2, where the attribute icons
                    // also sit.
                    this.GridAdd(_LogoView, 0, 0);
                    Grid.SetRowSpan(_LogoView, 2);

                    this.GridAdd(_Caption, 1, 0);
                    Grid.SetColumnSpan(_Caption, 2);

                    this.GridAdd(_Description, 1, 1);
                    Grid.SetColumnSpan(_Description, 2);

                    _AttrImagesFrameLayout = new StackLayout();
                    this.GridAdd(_AttrImagesFrameLayout, 2, 0);
                    Grid.SetRowSpan(_AttrImagesFrameLayout, 2);

                    break;
            }

            switch (ChannelListOverListView._CreatingMode)
            {
                // Page mode stacks a centred logo above a centred caption in a single column, with
                // no description, attribute icons or progress bar.
                case ChannelItemBaseModel.EMode.Page:

                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    _LogoView.WidthRequest = Dimentions.GridLogoWidth; 
                    _LogoView.HeightRequest = Dimentions.GridLogoHeight;
                    _LogoView.HorizontalOptions = LayoutOptions.Center;
                    this.GridAdd(_LogoView, 0, 0);

                    // When FIXED_ROW_HIEGHT is set, the caption is cut to one line; otherwise it
                    // takes the regular limit.
                    _Caption.MaxLines = ChannelListOverListView.FIXED_ROW_HIEGHT ? 1 : Dimentions.ChList_MaxCaptionLines;
                    _Caption.HorizontalTextAlignment = TextAlignment.Center;
                    _Caption.FontSize = Dimentions.ChList_CaptionFont;
                    this.GridAdd(_Caption, 0, 1);

                    break;

                case ChannelItemBaseModel.EMode.Channels:

                    _LogoView.WidthRequest = Dimentions.ChList_LogoWidthDip;
                    _LogoView.HeightRequest = Dimentions.ChList_LogoHeightDip;

                    _Caption.MaxLines = ChannelListOverListView.FIXED_ROW_HIEGHT ? 1 : Dimentions.ChList_MaxCaptionLines;

                    break;

                case ChannelItemBaseModel.EMode.ChannelListFromMenu:

                    _LogoView.WidthRequest = Dimentions.ChList_LargeLogoWidthDip;
                    _LogoView.HeightRequest = Dimentions.ChList_LargeLogoHeightDip;

                    // Unlike the other modes, the fixed-row flag here selects the regular line
                    // limit rather than 1. Without the flag the large limit is used.
                    _Caption.MaxLines = ChannelListOverListView.FIXED_ROW_HIEGHT ?
                    Dimentions.ChList_MaxCaptionLines : Dimentions.ChList_LargeMaxCaptionLines;

                    break;

                case ChannelItemBaseModel.EMode.ExtensionWithAttributeImagesPage:
                case ChannelItemBaseModel.EMode.Extension:

                    // The attribute-images variant gets three rows, with the description on row 1
                    // across both columns. Plain Extension gets one row and no description cell.
                    if (ChannelListOverListView._CreatingMode == ChannelItemBaseModel.EMode.ExtensionWithAttributeImagesPage)
                    {

                        RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                        RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                        RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                        this.GridAdd(_Description, 0, 1);
                        Grid.SetColumnSpan(_Description, 2);

                    }
                    else
                    {
                        RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    }

                    this.GridAdd(_LogoView, 0, 0);
                    this.GridAdd(_Caption, 1, 0);

                    // The logo is made square, with both sides set to the caption font size value.
                    _LogoView.HeightRequest = _LogoView.WidthRequest = Dimentions.ChList_CaptionFont;

                    _Caption.MaxLines = ChannelListOverListView.FIXED_ROW_HIEGHT ? 1 : Dimentions.ChList_MaxCaptionLines;


                    // The icon stack shares column 1, row 0 with the caption and is aligned End,
                    // so it sits at the right edge over the caption text.
                    _AttrImagesFrameLayout = new StackLayout { HorizontalOptions = LayoutOptions.End };
                    this.GridAdd(_AttrImagesFrameLayout, 1, 0);
                    Grid.SetRowSpan(_AttrImagesFrameLayout,
                        (ChannelListOverListView._CreatingMode == ChannelItemBaseModel.EMode.ExtensionWithAttributeImagesPage) ?
                        3 : 1);

                    break;
            }

            // The spans cover the whole grid, for example three rows and three columns in Channels
            // mode. They are set only when there is more than one definition, and in Page mode no
            // columns are defined, so the column span stays at its default.
            this.GridAdd(_TouchBackground, 0, 0);
            if (RowDefinitions.Count > 1)
            {
                Grid.SetRowSpan(_TouchBackground, RowDefinitions.Count);
            }
            if (ColumnDefinitions.Count > 1)
            {
                Grid.SetColumnSpan(_TouchBackground, ColumnDefinitions.Count);
            }

            _LogoView.Aspect = Aspect.AspectFit;

            if (ChannelListOverListView._CreatingMode != ChannelItemBaseModel.EMode.Page)
            {
                _LogoView.VerticalOptions = LayoutOptions.Center;

                // Both Extension modes count as small, which swaps the fixed 5-unit gap between
                // logo and caption for SmallLogoAndCaptionDivSpace.
                bool bSmallMode =
                    (
                        (ChannelListOverListView._CreatingMode == ChannelItemBaseModel.EMode.Extension) ||
                        (ChannelListOverListView._CreatingMode == ChannelItemBaseModel.EMode.ExtensionWithAttributeImagesPage)
                    );

                _LogoView.Margin = new Thickness(0, 0, bSmallMode ?
                    Dimentions.SmallLogoAndCaptionDivSpace : 5, 0);

                // Reached by Channels, ChannelListFromMenu and ExtensionWithAttributeImagesPage,
                // because Page was already excluded.
                if (ChannelListOverListView._CreatingMode != ChannelItemBaseModel.EMode.Extension)
                {


                    _Description.SetBinding(Label.TextProperty, new Binding("DescriptionText"));
                    // The limit is 1 under fixed row height. Otherwise ChannelListFromMenu gets
                    // the large description limit and the other modes get the regular one.
                    _Description.MaxLines = ChannelListOverListView.FIXED_ROW_HIEGHT ? 1 :
                        ((ChannelListOverListView._CreatingMode == ChannelItemBaseModel.EMode.ChannelListFromMenu) ?
                        Dimentions.ChList_LargeMaxDescriptionLines : Dimentions.ChList_MaxDescriptionLines);
                    _Description.TextColor = JalneRia.MyColors.SecondColor;
                    _Description.FontSize = Dimentions.ChList_DescriptionFont;
                    _Description.Margin = new Thickness(0, Dimentions.CaptionAndDescriptionMinusDiv, 0, 0);
                    _Description.HorizontalOptions = LayoutOptions.FillAndExpand;

                    _GuideProgressBarView = new FormsMyProgressBar();
                    _GuideProgressBarView.HeightRequest = Dimentions.GuideProgressHeightDip;
                    _GuideProgressBarView.Margin = new Thickness(0, 0, 0, Dimentions.ChannelsItemsBorderDip);

                    // Starts hidden; the IsProgressVisible binding then takes over once a context
                    // is set.
                    _GuideProgressBarView.IsVisible = false;
                    _GuideProgressBarView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsProgressVisible"));
                    _GuideProgressBarView.SetBinding(MyProgressBar.Value100Property, new Binding("ProgressValue"));

                    // Placed in row 2 under the caption and description, across columns 1–2. Every
                    // mode that reaches this line defines a third row.
                    this.GridAdd(_GuideProgressBarView, 1, 2);
                    Grid.SetColumnSpan(_GuideProgressBarView, 2);
                }


            }

            base.Padding = new Thickness( 
                Dimentions.LeftRightBorder, Dimentions.ChannelsItemsBorderDip,
                Dimentions.LeftRightBorder, Dimentions.ChannelsItemsBorderDip);

            // These bindings resolve against whatever BindingContext the list assigns to this
            // view.
            _Caption.SetBinding(Label.TextProperty, new Binding("Caption"));
            _LogoView.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding("Logo"));
            _Description.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescriptionVisible"));

            this.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor"));

            // Null means the mode has no attribute icon column, as in Page mode.
            if (_AttrImagesFrameLayout != null)
            {
                _AttrImagesFrameLayout.Spacing = 0;
                _AttrImagesFrameLayout.Orientation = StackOrientation.Vertical;
                _AttrImagesFrameLayout.WidthRequest = Dimentions.ChannelAttrLogoSizeDip;

                // Builds exactly two icons, bound to AttrLogo1 and AttrLogo2 in top-to-bottom
                // order.
                for (int i = 0; i < 2; i++)
                {
                    // Each iteration creates a separate attribute icon, and the channel logo is
                    // not touched.
                    var attrLogoView = new Xamarin.Forms.Image();
                    attrLogoView.WidthRequest = attrLogoView.HeightRequest = Dimentions.ChannelAttrLogoSizeDip;
                    var sBindingName = "AttrLogo" + (i + 1).ToString();
                    attrLogoView.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(sBindingName));

                    _AttrImagesFrameLayout.Children.Add(attrLogoView);

                }
            }

            // Calls the virtual method, so a derived override runs here;
            // MyChannelLayoutForListView replaces it with an empty body.
            InitClickEvent();


        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        protected virtual void InitClickEvent()
        {
            // Both events come from the helper of the touch background, which covers the whole
            // grid, so a touch anywhere on the entry raises them.
            var _FormsMyControlHelper = _TouchBackground._FormsMyControlHelper;

            _FormsMyControlHelper.CallContextMenu += OnCallContextMenu;
            _FormsMyControlHelper.Click += OnClick;
        }

        /// <summary>
        /// Passes the caller's click source through unchanged, and does nothing when the
        /// BindingContext is not a ChannelItemModel.
        /// </summary>
        void OnCallContextMenu(EClickSource eClickSource)
        {
            if (BindingContext is ChannelItemModel itemModel)
            {
                itemModel.ClickReceiver.OnItemClickFromItem(itemModel, eClickSource);
            }

        }

        /// <summary>
        /// A plain click is always reported with EClickSource.eTouch, through the same receiver
        /// method as the context menu.
        /// </summary>
        void OnClick()
        {
            if (BindingContext is ChannelItemModel itemModel)
            {
                itemModel.ClickReceiver.OnItemClickFromItem(itemModel, UIC.UIElementModels.List.EClickSource.eTouch);
            }
        }


        #region IChannelListContextMenuOwner

        /// <summary>
        /// Requires the BindingContext to be a ChannelItemModel; any other context makes the cast
        /// yield null, and reading Node then throws.
        /// </summary>
        public ChList.Node IChannelListContextMenuOwner_GetCurrentNode()
        {
            return (BindingContext as ChannelItemModel).Node;
        }

        #endregion
    }

    /// <summary>
    /// Keeps the base layout but subscribes to neither touch event, so taps on this variant reach
    /// no ClickReceiver through this class.
    /// </summary>
    class MyChannelLayoutForListView : MyChannelLayout
    {
        protected override void InitClickEvent()
        {

        }
    }

    /// <summary>
    /// Wraps the list-view layout variant as the cell's View.
    /// </summary>
    class ChannelCellView : MyListView.ListItemViewCellBase
    {
        MyChannelLayout _MyChannelLayout;
        public ChannelCellView()
        {
            _MyChannelLayout = new MyChannelLayoutForListView();
            // Hands the layout's caption label to the _Caption field declared in the base cell
            // class.
            _Caption = _MyChannelLayout._Caption;

            View = _MyChannelLayout;
        }
    }
    
}
