/*
 * Measures text with throwaway WPF TextBlocks for the shared UI layout and pushes theme colours
 * into application resources. Measuring with infinite height lets DesiredSize give the natural
 * text size. OnApplyTheme converts Xamarin.Forms colours to SolidColorBrushes under fixed keys, so
 * anything resolving those keys afterwards gets the current theme.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PriroRel.WPF.Code;
using UIC;
using UIC.PlatformDepended;
using Xamarin.Forms.Platform.WPF;
using windows = System.Windows;
using Form_Color = Xamarin.Forms.Color;
using Form_Size = Xamarin.Forms.Size;
using Label = Xamarin.Forms.Label;

// ReSharper disable once CheckNamespace
namespace AlneTia
{
    class WpfPlatformUI : PriroRel.FtvPlatformDepended.IPlatformUI
    {
        #region IPlatformUI
        public override float GetFontDescentMinusAscent(float fontSize)
        {
            // Returns the unconstrained height of a single "W" at fontSize in the default font
            // family, which is one line height. Font ascent and descent are not read directly.
            var tb = new TextBlock();
            tb.FontSize = fontSize;
            tb.Text = "W";
            tb.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            return (float)tb.DesiredSize.Height;
        }

        public override double GetTextWidthForFont(Label label, List<string> lines, double maxWidthOrMinus, out double maxheight, out double sumHeights, out double emptyLineHeigth)
        {
            // The TextBlock copies the label's size, family, bold and italic, so the measurements
            // follow the label's font.
            var tb = new TextBlock();
            tb.FontSize = label.FontSize;
            if (!string.IsNullOrEmpty(label.FontFamily)) tb.FontFamily = new System.Windows.Media.FontFamily(label.FontFamily);
            if ((label.FontAttributes & Xamarin.Forms.FontAttributes.Bold) != 0) tb.FontWeight = FontWeights.Bold;
            if ((label.FontAttributes & Xamarin.Forms.FontAttributes.Italic) != 0) tb.FontStyle = FontStyles.Italic;
            maxheight = 0;
            sumHeights = 0;
            double maxWidth = 0;

            tb.Text = "";
            tb.Measure(new windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            // The empty string is measured first to give the height of one blank line.
            emptyLineHeigth = (float)tb.DesiredSize.Height;
            foreach (string s in lines)
            {
                tb.Text = s;
                // A negative maxWidthOrMinus means no width limit; otherwise lines wrap at that
                // width and their height grows. For example, heights 16, 16 and 32 give maxheight
                // 32 and sumHeights 64, and the return value is the widest line. An empty list
                // returns 0 with both heights 0.
                tb.Measure(new windows.Size(maxWidthOrMinus < 0 ? double.PositiveInfinity : maxWidthOrMinus, double.PositiveInfinity));
                double h = tb.DesiredSize.Height;
                double w = tb.DesiredSize.Width;

                maxheight = System.Math.Max(maxheight, h);
                sumHeights += h;

                maxWidth = System.Math.Max(maxWidth, w);
            }
            return maxWidth;
        }

        public override double ScrollBarWidth()
        {
            return 18;
        }
        #endregion

        public override void OnApplyTheme()
        {
            Application.Current.Resources["MyScrollBarForegroundBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.ThirdColor));
            Application.Current.Resources["MySelectedBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.FocusedColor));
            Application.Current.Resources["MyIsMouseOverBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.MouseOverColor));
            // Element 1 of the gradient colours created with 255 becomes the menu background, and
            // the cast throws if it is not a Forms Color.
            Form_Color backColor = (Form_Color)ProgSharedRes.WFBackgroudManager.CreateGradientBackgroundColor(255)[1];
            // Several keys share colours: highlight and mouse-over both use MouseOverColor, and
            // menu font and highlighted text both use MainColor.
            Application.Current.Resources["HighlightedBackgroundBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.MouseOverColor));
            Application.Current.Resources["MenuBackgroundBrush"] = new System.Windows.Media.SolidColorBrush(backColor.ToMediaColor());
            Application.Current.Resources["NormalBorderBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.PopupBorderColor2));
            Application.Current.Resources["SolidMenuFontBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.MainColor));
            Application.Current.Resources["HighlightedText"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.MainColor));
            Application.Current.Resources["SolidMenuDisabledFontBrush"] = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.DisabledMainColor));
        }
    }
}
