/*
 * Index-based helpers over a list of ViewCollection entries: each call picks one entry by
 * listIndex and acts on its Collection of CallVM items. Add, Clear and RemoveAt take that entry's
 * LockObject so writers to one collection are serialized; Get and Count read without it.
 */
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;

using System;
using System.Collections.Generic;

namespace JTAlertV2.Manager.Windows.Callsigns;
public static class ViewCollectionExtensions
{
    /// <summary>
    /// An out-of-range listIndex throws from the List indexer before any lock is taken.
    /// </summary>
    public static CallVM Get(this List<ViewCollection> viewsList, int listIndex, int itemIndex)
    {
        return viewsList[listIndex].Collection[itemIndex];
    }
    public static void Add(this List<ViewCollection> viewsList, int listIndex, CallVM callVM)
    {
        lock (viewsList[listIndex].LockObject)
        {
            viewsList[listIndex].Collection.Add(callVM);
        }
    }
    public static void Clear(this List<ViewCollection> viewsList, int listIndex)
    {
        lock (viewsList[listIndex].LockObject)
        {
            viewsList[listIndex].Collection.Clear();
        }
    }
    public static void RemoveAt(this List<ViewCollection> viewsList, int listIndex, int itemIndex)
    {
        lock (viewsList[listIndex].LockObject)
        {
            try
            {
                viewsList[listIndex].Collection.RemoveAt(itemIndex);
            }
            catch (Exception)
            {

                // The catch rethrows unchanged, and the lock statement still releases LockObject
                // as the exception leaves.
                throw;
            }
        }
    }
    public static int Count(this List<ViewCollection> viewsList, int listIndex) => viewsList[listIndex].Collection.Count;
}
