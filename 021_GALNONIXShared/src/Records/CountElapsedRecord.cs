/*
 * Holds an immutable pair of an event count and the total time spent on those events, with
 * record-style value equality, hashing, text output and deconstruction. Two instances are equal
 * only when both their count and their elapsed time match.
 */
using System.Diagnostics;
using System.Text;

namespace GALNONIX.Shared.Records
{
    /// <summary>
    /// Counts how many times something happened and how long it took.
    /// </summary>
    /// <param name="Count">the number of times something happened</param>
    /// <param name="Elapsed">the time it took to happen</param>
    public readonly struct CountElapsedRecord(long Count, TimeSpan Elapsed) : IEquatable<CountElapsedRecord>
    {
        public long Count
        {
            get => count;
            init => count = value;
        }

        public TimeSpan Elapsed
        {
            get => elapsed;
            init => elapsed = value;
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("CountElapsedRecord");
            stringBuilder.Append(" { ");
            // PrintMembers always returns true, so the space before the closing brace is always
            // added; Count 3 with 1.5 seconds prints "CountElapsedRecord { Count = 3, Elapsed =
            // 00:00:01.5000000 }".
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }

            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Count = ");
            builder.Append(Count.ToString());
            builder.Append(", Elapsed = ");
            builder.Append(Elapsed.ToString());
            return true;
        }

        public static bool operator !=(CountElapsedRecord left, CountElapsedRecord right) => !(left == right);

        public static bool operator ==(CountElapsedRecord left, CountElapsedRecord right) => left.Equals(right);

        /// <summary>
        /// Multiplies the count hash by a constant and adds the elapsed hash; overflow wraps in the
        /// default unchecked context, so equal values still give equal hashes.
        /// </summary>
        public override int GetHashCode() => ((EqualityComparer<long>.Default.GetHashCode(count) * -1521134295) + EqualityComparer<TimeSpan>.Default.GetHashCode(elapsed));

        /// <summary>
        /// Returns false for null or any other type before comparing field by field.
        /// </summary>
        public override bool Equals(object? obj) => obj is CountElapsedRecord && Equals((CountElapsedRecord)obj);

        public bool Equals(CountElapsedRecord other) => EqualityComparer<long>.Default.Equals(count, other.count) && EqualityComparer<TimeSpan>.Default.Equals(elapsed, other.elapsed);

        /// <summary>
        /// Lets callers unpack both values with var (count, elapsed) = record.
        /// </summary>
        public void Deconstruct(out long Count, out TimeSpan Elapsed)
        {
            Count = this.Count;
            Elapsed = this.Elapsed;
        }

        /// <summary>
        /// Filled from the primary constructor arguments; default(CountElapsedRecord) leaves them
        /// at 0 and TimeSpan.Zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly long count = Count;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TimeSpan elapsed = Elapsed;
    }
}
