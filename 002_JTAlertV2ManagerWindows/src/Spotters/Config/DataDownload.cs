/*
 * Download settings: an API key, a period in minutes and an exclude flag, each set through
 * SetProperty.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.Spotters.Config
{
   public class DataDownload : BindableBase
   {
      private string apiKey;

      public string ApiKey
      {
         get => apiKey;
         set => SetProperty(ref apiKey, value);
      }

      /// <summary>
      /// 30 is one of the keys in the view model's period list, so the default shows as selected;
      /// ApiKey starts null.
      /// </summary>
      private int period = 30;

      public int Period
      {
         get => period;
         set => SetProperty(ref period, value);
      }

      private bool isExcludeMyCountry;

      public bool IsExcludeMyCountry
      {
         get => isExcludeMyCountry;
         set => SetProperty(ref isExcludeMyCountry, value);
      }
   }
}
