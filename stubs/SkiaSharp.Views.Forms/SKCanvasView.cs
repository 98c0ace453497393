// Stand-in for the SkiaSharp.Views.Forms package (not served here): the Forms canvas view with
// its paint and touch events, and only the members this program calls.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    /// <summary>
    /// The entry points a platform renderer drives: paint requests and touches.
    /// </summary>
    public interface ISKCanvasViewController : IViewController
    {
        void OnPaintSurface(SKPaintSurfaceEventArgs e);
        void OnTouch(SKTouchEventArgs e);
    }

    /// <summary>
    /// A Forms view painted through SkiaSharp. The surface is one pixel per unit of the view's size
    /// (as WPF at 96 dpi).
    /// </summary>
    public class SKCanvasView : View, ISKCanvasViewController
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents { get; set; }

        public SKSize CanvasSize => new SKSize((float)Math.Max(0, Math.Round(Width)), (float)Math.Max(0, Math.Round(Height)));

        /// <summary>
        /// Paints now: a surface of the view's pixel size is created and handed to PaintSurface.
        /// Nothing is painted while the view has no size.
        /// </summary>
        public void InvalidateSurface()
        {
            var size = CanvasSize;
            var info = new SKImageInfo((int)size.Width, (int)size.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            if (info.Width <= 0 || info.Height <= 0)
                return;
            using (var surface = SKSurface.Create(info))
            {
                if (surface != null)
                    ((ISKCanvasViewController)this).OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected virtual void OnTouch(SKTouchEventArgs e)
        {
            Touch?.Invoke(this, e);
        }

        void ISKCanvasViewController.OnPaintSurface(SKPaintSurfaceEventArgs e) => OnPaintSurface(e);

        void ISKCanvasViewController.OnTouch(SKTouchEventArgs e)
        {
            if (EnableTouchEvents)
                OnTouch(e);
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public enum SKTouchAction
    {
        Pressed = 1,
        Moved = 2,
        Released = 3,
    }

    /// <summary>
    /// One touch or mouse event, with its location in canvas pixels.
    /// </summary>
    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(long id, SKTouchAction type, SKPoint location, bool inContact)
        {
            ActionType = type;
            Location = location;
            InContact = inContact;
        }

        public SKTouchAction ActionType { get; }
        public SKPoint Location { get; }
        public bool InContact { get; }
        public bool Handled { get; set; }
    }
}
