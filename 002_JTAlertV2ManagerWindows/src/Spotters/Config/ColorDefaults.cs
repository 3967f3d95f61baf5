/*
 * Default colour strings for the spotters window, mostly taken from the Windows system brushes;
 * the two grid row colours are fixed.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.Spotters.Config
{
   public  static class ColorDefaults
   {
      /// <summary>
      /// Static readonly values are read once, at first use of the class, so later system colour
      /// changes are not picked up.
      /// </summary>
      public static readonly string WindowForeground =
          SystemColors.WindowTextBrush.ToString();

      public static readonly string WindowBackground = 
          SystemColors.WindowBrush.ToString();

      public static readonly string GridForeground =
          SystemColors.WindowTextBrush.ToString();

      public static readonly string GridBackground =
          SystemColors.WindowBrush.ToString();

      public static readonly string GridHeaderForeground =
          SystemColors.ControlTextBrush.ToString();

      public static readonly string GridHeaderBackground =
          SystemColors.ControlBrush.ToString();

      public static readonly string GridLines =
          SystemColors.ControlLightBrush.ToString();

      public static readonly string GridRow1 = "#FFFFFFFF";

      public static readonly string GridRow2 = "#FFFAFAFA";
   }
}
