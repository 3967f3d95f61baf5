/*
 * Reports the outcome of waiting for a logged QSO to be confirmed. ToString reads "confirmed" or
 * "timed out", then the elapsed whole milliseconds, then the message in brackets if one is set.
 * For example, Success true with 1234.6 ms gives "confirmed after 1,235 ms" under a culture that
 * groups digits with commas.
 */
using System;

namespace GALNONIX.Logbooks
{
    public class QsoLoggedResult
    {
        private bool success;
        private TimeSpan elapsed;
        private string message = string.Empty;

        public QsoLoggedResult() { }

        public bool Success { get => success; set => success = value; }
        public TimeSpan Elapsed { get => elapsed; set => elapsed = value; }
        public string Message { get => message; set => message = value; }

        public override string ToString()
        {
            string status = Success ? "confirmed" : "timed out";
            // IsNullOrWhiteSpace also covers a Message set to null, which then drops the bracketed
            // part.
            return string.IsNullOrWhiteSpace(Message)
                ? $"{status} after {Elapsed.TotalMilliseconds:N0} ms"
                : $"{status} after {Elapsed.TotalMilliseconds:N0} ms ({Message})";
        }
    }
}
