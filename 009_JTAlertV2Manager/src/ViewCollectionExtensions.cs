/*
 * Extension methods that reach the item list inside one entry of a ViewCollection list by its
 * index. Add, Clear and RemoveAt hold that entry's LockObject while they change the list; Get and
 * Count read without taking it.
 */
using JTAlertV2.Manager.Windows.Callsigns;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager;

public static class ViewCollectionExtensions
{
    public static CallsignModel Get(this List<ViewCollection> viewsList, int listIndex, int itemIndex)
    {
        return viewsList[listIndex].Collection[itemIndex];
    }

    public static void Add(this List<ViewCollection> viewsList, int listIndex, CallsignModel callsignModel)
    {
        lock (viewsList[listIndex].LockObject)
            viewsList[listIndex].Collection.Add(callsignModel);
    }

    public static void Clear(this List<ViewCollection> viewsList, int listIndex)
    {
        lock (viewsList[listIndex].LockObject)
            viewsList[listIndex].Collection.Clear();
    }

    public static void RemoveAt(this List<ViewCollection> viewsList, int listIndex, int itemIndex)
    {
        lock (viewsList[listIndex].LockObject)
        {
            // Any exception, such as an out-of-range index, is rethrown unchanged, and the lock is
            // released as it leaves.
            try
            {
                viewsList[listIndex].Collection.RemoveAt(itemIndex);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    public static int Count(this List<ViewCollection> viewsList, int listIndex) => viewsList[listIndex].Collection.Count;
}
