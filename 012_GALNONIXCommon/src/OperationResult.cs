/*
 * Collects an operation's messages; Success starts true and changes only when a caller sets it,
 * since AddMessage leaves it alone.
 */
namespace GALNONIX.Common
{
    using System.Collections.Generic;

    public class OperationResult
    {
        public OperationResult()
        {
            MessageList = new List<string>();
            Success = true;
        }
        public bool Success { get; set; }
        public List<string> MessageList { get; }

        public void AddMessage(string message)
        {
            MessageList.Add(message);
        }
    }
}
