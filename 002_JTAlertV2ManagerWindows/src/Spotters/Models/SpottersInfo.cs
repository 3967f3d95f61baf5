/*
 * Holds the shared spot list, the lock object that guards it, and the download status, which
 * starts at INetStatus.None.
 */
using System.Collections.ObjectModel;
using JTAlertV2.Manager.Windows.Models;
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.Spotters.Models
{
    public class SpottersInfo : BindableBase
    {
        private INetStatus downloadStatus;

        public SpottersInfo()
        {
            Spotters = new();
            SpottersLock = new();
            DownloadStatus = INetStatus.None;
        }

        public ObservableCollection<SpotterModel> Spotters { get; }
        /// <summary>
        /// Clear and Add take this lock, so any code that touches Spotters directly must take the
        /// same lock to stay consistent with them.
        /// </summary>
        public object SpottersLock { get; }

        public INetStatus DownloadStatus
        {
            get => downloadStatus;
            set => SetProperty(ref downloadStatus, value);
        }

        public void Clear()
        {
            lock (SpottersLock)
            {
                Spotters.Clear();
            }
        }

        public void Add(SpotterModel spotter)
        {
            lock (SpottersLock)
            {
                Spotters.Add(spotter);
            }
        }
    }
}
