/*
 * Carries the result of a TCP exchange, along with any error code and text and the text received
 * back.
 */
namespace GALNONIX.Logbooks
{
    public class TcpResult
    {
        /// <summary>
        /// Success starts true, so a new result reads as success until a caller sets it false.
        /// </summary>
        private bool success = true;
        private int errorCode;
        private string errorText = string.Empty;
        private string receivedText = string.Empty;

        public bool Success { get => success; set => success = value; }
        public int ErrorCode { get => errorCode; set => errorCode = value; }
        public string ErrorText { get => errorText; set => errorText = value; }
        public string ReceivedText { get => receivedText; set => receivedText = value; }
    }
}
