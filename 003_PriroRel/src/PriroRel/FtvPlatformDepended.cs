/*
 * Static hooks that platform code can replace: a battery-level provider, a UI measurement helper
 * and a context-menu flag; the base classes return false or zero when nothing overrides them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PriroRel
{
  class FtvPlatformDepended
  {
    public static IBatteryLevel BatteryLevel = new IBatteryLevel();
    public class IBatteryLevel
    {
      public virtual bool IsNeedBattery() { return false; }
      public virtual void OnCreate() { }
      public virtual void OnDestroy() { }
      public virtual float GetBatteryLevelF() { return 0.0f; }
    };

    public class IDebugBatteryLevel : IBatteryLevel
    {
      public override bool IsNeedBattery()
      {
        return true;
      }
      public override float GetBatteryLevelF()
      {
        // At 30 seconds this gives 0.5, so the value climbs from 0 to just under 1 each minute.
        return DateTime.UtcNow.Second / 60.0f;
      }
    };

    /// <summary>
    /// Null until assigned, unlike BatteryLevel, so callers must check it.
    /// </summary>
    public static IPlatformUI PlatformUI = null;

    public static bool IsNeedUseMyContextPopupMenus = false; //PC нужно

    public class IPlatformUI
    {
      public virtual float GetFontDescentMinusAscent(float fontSize) { return 0; }
      /// <summary>
      /// Base version reports zero width and zeroes all three out heights.
      /// </summary>
      public virtual double GetTextWidthForFont(Label label, List<string> lines, double maxWidthOrMinus, out double maxheight, out double sumHeights, out double emptyLineHeight)
      {
        maxheight = 0;
        sumHeights = 0;
        emptyLineHeight = 0;
        return 0;
      }
      public virtual double ScrollBarWidth() { return 0; }
      public virtual void OnApplyTheme()
      {
      }
    };
  }
}
