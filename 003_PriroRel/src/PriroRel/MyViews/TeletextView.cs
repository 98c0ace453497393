/*
 * Transparent teletext view that carries a TeletextApi and passes work to a native renderer. Page
 * selection by touch goes to the handler given to the constructor.
 */
using BaseEngine;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class TeletextView : View
    {
        public TeletextApi API;
        public INativeTeletextRenderer Renderer;
        /// <summary>
        /// Set from outside; this view only reads it in IsFirstRendered.
        /// </summary>
        public bool _bFirstRendered = false;

        public TeletextView(TeletextApi api, UIC.Teletext.TeletextVideoPanel.OnTouchNumberHandler proc, UIC.AppWindows.AppWindow appWindow)
        {
            BackgroundColor = ProgSharedRes.MyColors.Transparent;
            API = api;
            // The handler is added to the delegate, and OnSelectPageByTouch invokes it.
            SelectPageByTouch += proc;
        }

        public UIC.Teletext.TeletextVideoPanel.OnTouchNumberHandler SelectPageByTouch;

        public interface INativeTeletextRenderer
        {
            void MyInvalidate();

            UIC.Teletext.TeletextRenderBase GetBaseRender();
        }

        public void OnSelectPageByTouch(int num)
        {
            if (SelectPageByTouch != null)
            {
                SelectPageByTouch(num);
            }
        }

        public bool IsFirstRendered()
        {
            return _bFirstRendered;
        }

        public void MyInvalidate()
        {
            // Does nothing until a renderer is attached.
            if (Renderer != null)
            {
                Renderer.MyInvalidate();
            }
        }

        public UIC.Teletext.TeletextRenderBase GetBaseRender()
        {
            // Null while no renderer is attached.
            if (Renderer == null)
                return null;
            return Renderer.GetBaseRender();
        }
    }
}
