/*
 * Applies skin changes to Xamarin.Forms views and sets the app background color. ApplySkinsToView
 * walks a view tree depth first, asking each view that implements ISkinUpdate to refresh itself
 * and then descending into a layout's children. UpdateAppBackgroudColor picks either transparent
 * or a gradient-derived color and pushes it onto the current main page.
 */
using CPC.Customization;
using Xamarin.Forms;
using PriroRel.MyViews;
using ProgSharedRes;

namespace PriroRel.Code
{
    class SkinManagerForms : WFSkinManager
    {
        /// <summary>
        /// A single instance, created when the type is first used.
        /// </summary>
        public static SkinManagerForms _m = new SkinManagerForms();

        public void ApplySkinsToView(Xamarin.Forms.View v)
        {
            var skinUpdate = v as PriroRel.MyViews.ISkinUpdate;
            if (skinUpdate != null)
            {
                skinUpdate.ISkinUpdate_Update();
            }
            var l = v as Layout;
            if (l != null)
            {
                foreach (View xv in l.Children)
                {
                    ApplySkinsToView(xv);
                }
            }
        }

        public override void UpdateAppBackgroudColor()
        {
            if (GlobalUI.bTransparentUiBackground)
            {
                // In the transparent branch only MyColors changes; the main page keeps whatever
                // background color it had.
                MyColors.AppBackgroundColor = MyColors.Transparent;

            }
            else
            {
                try
                {
                    // Element 1 of the gradient built with 255 becomes the solid background;
                    // exceptions are swallowed, so the previous color stays.
                    MyColors.AppBackgroundColor = WFBackgroudManager.CreateGradientBackgroundColor(255)[1];

                    if (Xamarin.Forms.Application.Current!=null)
                    {
                        var p = Xamarin.Forms.Application.Current.MainPage;
                        if (p != null)
                        {
                            p.BackgroundColor = MyColors.AppBackgroundColor;
                        }
                    }
                }
                catch { }
            }
        }
    }
}
