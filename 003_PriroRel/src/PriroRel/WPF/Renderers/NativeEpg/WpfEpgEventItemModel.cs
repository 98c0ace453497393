/*
 * A WPF binding layer over EpgEventItemModel for one guide event, supplying brushes, sizes,
 * visibility and maximum heights to the EPG item templates. It turns the base class's update calls
 * into property-change notifications for RightMarkColor and Background. The right mark color and
 * the background brush are worked out anew on each read. Static members (_MainColor,
 * g_CurrentMaxLines) are shared by all items, and WpfEpgEventsListView sets _MainColor in its
 * constructor.
 */
using BaseTypes;
using System;
using System.Runtime.CompilerServices;
using JalneRia = ProgSharedRes;
using Xamarin.Forms.Platform.WPF;
using System.Windows.Media;
using UIC;
using UIC.RightSide.Scheduler;
using EPG;
using static PriroRel.WPF.Renderers.NativeEpg.WpfEpgEventItemModel;
using System.Windows;
using System.Windows.Controls;
using UIC.RightSide.UicEpg;

namespace PriroRel.WPF.Renderers.NativeEpg
{
  internal class WpfEpgEventItemModel : EpgEventItemModel
  {
    public static int g_Debug = 0;
    public string Day
    {
      get
      {
        g_Debug++;
        // The event's UTC time is converted to local time before formatting, so the date follows
        // the machine's time zone: 23:30 UTC on one day shows as the next day under UTC+1.
        var s = _Event.UtcTimeAsDT;
        s = s.ToLocalTime();
        return s.ToLongDateString();
      }
    }
    public override void UpdateRightMarkColor()
    {
      OnPropertyChanged("RightMarkColor");
    }
    public override void UpdateBackgroundColor()
    {
      OnPropertyChanged("Background");
    }

    public Thickness ItemPadding
    {
      get
      {
        // LeftRightBorder on the left, ChannelsItemsBorderDip above and below, and nothing on the
        // right.
        return new Thickness(Dimentions.LeftRightBorder, Dimentions.ChannelsItemsBorderDip, 0, Dimentions.ChannelsItemsBorderDip);
      }
    }

    public double RightMarkWidth
    {
      get
      {
        // Capped at 8 DIPs: a LeftRightBorder of 12 gives 8, and one of 6 gives 6.
        return Math.Min(Dimentions.LeftRightBorder, 8);
      }
    }

    public System.Windows.Media.Brush RightMarkColor
    {
      get
      {
        // Priority is reminder, then record, then archive; any other event gets a transparent
        // mark. A new brush is built on every read.
        SchedulerTimeIntervals i = _ListModel.ItemsList.RecordIntervals;
        if (i != null)
        {
          if (i.IsReminderTask(_Event))
            return new SolidColorBrush(JalneRia.MyColors.epg_list_reminder_mark_color.ToMediaColor());
          if (i.IsRecordTask(_Event))
            return new SolidColorBrush(JalneRia.MyColors.epg_list_record_mark_color.ToMediaColor());
        }
        if (_ListModel.IsArchive(EpgChannel.OrigenalChannel, _Event))
          return new SolidColorBrush(JalneRia.MyColors.epg_archive_mark_color.ToMediaColor());
        return Brushes.Transparent;
      }
    }

    public double FontSize
    {
      get
      {
        return Dimentions.Font_Large;
      }
    }
    public static int g_CurrentMaxLines = 2;
    public double CaptionMaxHeight
    {
      get
      {
        // Lines times font size times the font family's relative line spacing: 2 lines at 20 with
        // spacing 1.2 gives 48.
        return g_CurrentMaxLines * FontSize * App.g_UiWindow.FontFamily.LineSpacing;
      }
    }
    static Brush _DescriptionColor = new SolidColorBrush(JalneRia.MyColors.SecondColor.ToMediaColor());
    public System.Windows.Media.Brush MainColor
    {
      get
      {
        return _MainColor;
      }
    }

    public Visibility DescriptionVisibility
    {
      get
      {
        return DescrVisible ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    public double DescriptionFontSize
    {
      get
      {
        return Dimentions.Font_Small;
      }
    }

    public Brush DescriptionColor
    {
      get
      {
        return _DescriptionColor;
      }
    }
    public Brush Background
    {
      get
      {
        // Rebuilt from BackgroundColor on every read, so raising Background through
        // UpdateBackgroundColor picks up the current color.
        return new SolidColorBrush(BackgroundColor.ToMediaColor());
      }
    }
    public double DescriptionMaxHeight
    {
      get
      {
        return g_CurrentMaxLines * DescriptionFontSize * App.g_UiWindow.FontFamily.LineSpacing;
      }
    }

    public static System.Windows.Media.Brush _MainColor;
    public WpfEpgEventItemModel(UIC.RightSide.UicEpg.EpgEventItemModel.EpgEventItemModelParams p, EPG.Data.EpgEvent ev) : base(p, ev)
    {
      _ListModel = p.ListModel;
      _Event = ev;
      // The event text uses the main EPG storage's default language.
      _EventText = ev.GetDefaultEpgText(EpgInstance.MainStorage.MainBaseDefaultLanguage);
    }

  }
}
