using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALNONIX.Common.Collections
{
    /// <summary>
    /// The ObservableCollection that the messaging windows share under a lock.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public ObservableCollectionEx()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> items) : base(items)
        {
        }
    }
}
