using System;
using UIC.AppWindows;
using UIC.Managers;
using Xamarin.Forms;

namespace PriroRel.Code
{
    /// <summary>
    /// Shows and hides views: None at once, Alpha by fading, SlowSafe by sliding in from (out
    /// to) the menu's side. The steps run on the platform's timer.
    /// </summary>
    public class AnimationManagerForms : AnimationManager
    {
        public static readonly AnimationManagerForms _m = new AnimationManagerForms();

        /// <summary>
        /// The time of a fade; a slide takes twice as long.
        /// </summary>
        public static double AlphaMilliseconds = 250;

        /// <summary>
        /// Animates the container's view and then calls onDone (at once for None); a container
        /// destroyed on the way stops where it is and calls nothing.
        /// </summary>
        public void Do(ViewContainer c, EDirection direction, EAction action, EEffect effect, EventHandler onDone = null)
        {
            View v = c.View;
            if (effect == EEffect.None)
            {
                SetStep(v, action, effect, 1);
                onDone?.Invoke(c, EventArgs.Empty);
                return;
            }
            double ms = effect == EEffect.SlowSafe ? 2 * AlphaMilliseconds : AlphaMilliseconds;
            DateTime start = DateTime.UtcNow;
            if (effect == EEffect.SlowSafe && v.TranslationX == 0 && action == EAction.Show)
                SetStep(v, action, effect, 0);
            Device.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (c.IsDestroyed)
                    return false;
                double t = Math.Min(1, (DateTime.UtcNow - start).TotalMilliseconds / ms);
                SetStep(v, action, effect, t);
                if (t < 1)
                    return true;
                onDone?.Invoke(c, EventArgs.Empty);
                return false;
            });
        }

        /// <summary>
        /// t of 0 to 1 is how far the animation has run.
        /// </summary>
        private static void SetStep(View v, EAction action, EEffect effect, double t)
        {
            double shown = action == EAction.Show ? t : 1 - t;
            if (effect == EEffect.Alpha)
                v.Opacity = shown;
            else if (effect == EEffect.SlowSafe)
                v.TranslationX = (UIC.Options.RightMenuMode ? 1 : -1) * (1 - shown) * v.Width;
        }

        /// <summary>
        /// Before a show: the view is hidden already, so it does not flash before its animation.
        /// </summary>
        public void HideBeforeDo(AppWindow wnd, View v, EDirection direction, EEffect effect)
        {
            if (effect == EEffect.Alpha)
                v.Opacity = 0;
            else if (effect == EEffect.SlowSafe)
                v.TranslationX = (UIC.Options.RightMenuMode ? 1 : -1) * wnd.DisplayState.ScreenWidthDip;
        }

        /// <summary>
        /// After a hide: the view is as it was before, for its next show.
        /// </summary>
        public static void RestoreParentViewAfterHide2(View v)
        {
            v.Opacity = 1;
            v.TranslationX = 0;
        }
    }
}
