/*
 * One spot in the spotters list, with an Age text kept in step with SpotDateTime; the other fields
 * are plain properties without change notification.
 */
using GALNONIX.Core;
using Humanizer;
using Humanizer.Localisation;

namespace JTAlertV2.Manager.Windows.Spotters.Models
{
    public class SpotterModel : BindableBase
    {

        private DateTime spotDateTime;
        private string age;

        public string Callsign { get; set; }
        public string Mode { get; set; }
        public string Band { get; set; }
        public string Sig { get; set; }
        public string Country { get; set; }
        public string State { get; set; }

        public DateTime SpotDateTime
        {
            get => spotDateTime;
            set
            {
                SetProperty(ref spotDateTime, value);
                RefreshAge();
            }
        }

        public string Age
        {
            get => age;
            set => SetProperty(ref age, value);
        }

        public void RefreshAge()
        {
            // Because UtcNow is used, SpotDateTime must be in UTC. Age changes only when
            // SpotDateTime is set or this method runs again. The text uses up to three units
            // between years and minutes, so 1 h 5 min 30 s reads "1 hour, 5 minutes".
            TimeSpan timeSpan = DateTime.UtcNow - SpotDateTime;
            Age = timeSpan.Humanize(3, maxUnit: TimeUnit.Year, minUnit: TimeUnit.Minute);
        }

        public override string ToString()
        {
            return $"{Callsign} {Sig} {Age}";
        }
    }
}
