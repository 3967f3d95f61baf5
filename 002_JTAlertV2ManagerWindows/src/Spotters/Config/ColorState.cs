/*
 * Holds the spotters window's nine colour settings as strings, each starting at its ColorDefaults
 * value, with every setter routed through the base SetProperty. SetDefaults puts all nine back and
 * is what the view model's default-colours command calls.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.Spotters.Config
{
   public class ColorState : BindableBase
   {
      /// <summary>
      /// The field initialisers copy the ColorDefaults values, so a new instance already matches
      /// what SetDefaults would produce.
      /// </summary>
      private string windowForeground = ColorDefaults.WindowForeground;

      private string windowBackground = ColorDefaults.WindowBackground;

      private string gridForeground = ColorDefaults.GridForeground;

      private string gridBackground = ColorDefaults.GridBackground;

      private string gridHeaderForeground = ColorDefaults.GridHeaderForeground;

      private string gridHeaderBackground = ColorDefaults.GridHeaderBackground;

      private string gridLines = ColorDefaults.GridLines;

      private string gridRow1 = ColorDefaults.GridRow1;

      private string gridRow2 = ColorDefaults.GridRow2;

      public ColorState()
      {
      }

      /// <summary>
      /// Values are stored as given; nothing here checks that a string is a valid colour.
      /// </summary>
      public string WindowForeground
      {
         get => windowForeground;
         set => SetProperty(ref windowForeground, value);
      }

      public string WindowBackground
      {
         get => windowBackground;
         set => SetProperty(ref windowBackground, value);
      }

      public string GridForeground
      {
         get => gridForeground;
         set => SetProperty(ref gridForeground, value);
      }

      public string GridBackground
      {
         get => gridBackground;
         set => SetProperty(ref gridBackground, value);
      }

      public string GridHeaderForeground
      {
         get => gridHeaderForeground;
         set => SetProperty(ref gridHeaderForeground, value);
      }

      public string GridHeaderBackground
      {
         get => gridHeaderBackground;
         set => SetProperty(ref gridHeaderBackground, value);
      }

      public string GridLines
      {
         get => gridLines;
         set => SetProperty(ref gridLines, value);
      }

      public string GridRow1
      {
         get => gridRow1;
         set => SetProperty(ref gridRow1, value);
      }

      public string GridRow2
      {
         get => gridRow2;
         set => SetProperty(ref gridRow2, value);
      }

      /// <summary>
      /// Assigns through the properties rather than the fields, so each reset passes through
      /// SetProperty just like a user edit. The nine assignments run one after another, so each
      /// property updates separately.
      /// </summary>
      public void SetDefaults()
      {
         WindowForeground = ColorDefaults.WindowForeground;
         WindowBackground = ColorDefaults.WindowBackground;
         GridForeground = ColorDefaults.GridForeground;
         GridBackground = ColorDefaults.GridBackground;
         GridHeaderForeground = ColorDefaults.GridHeaderForeground;
         GridHeaderBackground = ColorDefaults.GridHeaderBackground;
         GridLines = ColorDefaults.GridLines;
         GridRow1 = ColorDefaults.GridRow1;
         GridRow2 = ColorDefaults.GridRow2;
      }
   }
}
