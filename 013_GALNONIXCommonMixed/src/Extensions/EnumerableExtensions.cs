namespace GALNONIX.Common.Mixed.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// The last count items, in order. The source is read to its end here, once, keeping only
    /// count items at a time; count of zero or less gives none.
    /// </summary>
    public static IEnumerable<T> Tail<T>(this IEnumerable<T> source, int count)
    {
        var last = new Queue<T>();
        if (count <= 0)
        {
            return last;
        }

        foreach (T item in source)
        {
            if (last.Count == count)
            {
                last.Dequeue();
            }

            last.Enqueue(item);
        }

        return last;
    }
}
