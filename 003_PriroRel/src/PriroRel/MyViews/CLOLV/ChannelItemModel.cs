/*
 * Exposes the values a channel list row binds to: whether the progress and description parts show,
 * the channel logo, and three attribute icons. Each attribute icon is resolved for slot 0, 1 or 2
 * using the layout style captured in the constructor.
 */
using System.Drawing;
using Xamarin.Forms;
using PriroRel.Code;
using ProgSharedRes;
using UIC.ChannelList;
using UIC.OptionsElements;
using UIC.UIElementModels.List;
using Rectangle = Xamarin.Forms.Rectangle;
using PriroRel.MyViews.Helpers;

namespace PriroRel.MyViews.CLOLV
{
    public class ChannelItemModel : ChannelItemBaseModel
    {
        readonly EMode                             _LayoutStyle;

public bool IsProgressVisible
{ 
    get 
    {
        return _bGuideProgressPresent;
    }
}
public bool IsDescriptionVisible
{
    get
    {
        // Both null and empty description text hide the description.
        return !string.IsNullOrEmpty(DescriptionText); 
    }
}
public ImageSource Logo
{ 
    get 
    {
        return ChListImages.GetNodeLogoImageOrTypeLogoFromResource(_Node, IsNeedChannelLogo); 
    }
}
public ImageSource AttrLogo1 { get { return GetAttrImg2(0); } }
public ImageSource AttrLogo2 { get { return GetAttrImg2(1); } }
public ImageSource AttrLogo3 { get { return GetAttrImg2(2); } }
/// <summary>
/// Passes the slot index, node and stored layout style to the attribute helper, maps the result to
/// a UI image, then loads that image from resources.
/// </summary>
ImageSource GetAttrImg2(int index)
{
    return UIImagesManager.MyImageFromResource(UIC.UIImages.GetAttrUIImage(_AttrImagesHelper.GetAttrImg(index, _Node, _LayoutStyle)));
}

public ChannelItemModel(CreateParams p, ChList.Node n) : base(p, n)
        {
            _LayoutStyle = p._LayoutStyle;
        }
    }
}
