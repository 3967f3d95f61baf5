/*
 * Collection extension helpers. AddItem skips items that Contains already finds unless unique is
 * false. AddRange adds items one at a time, so an ObservableCollection raises a change event for
 * each item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JTAlertV2.Shared
{
    public static class Utilities
    {
        public static void AddItem<T>(this ICollection<T> collection, T item, bool unique = true)
        {
            if (unique && collection.Contains(item))
            {
                return;
            }

            collection.Add(item);
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            items.ToList().ForEach(collection.Add);
        }

    }
}
