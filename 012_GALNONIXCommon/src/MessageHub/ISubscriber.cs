namespace GALNONIX.Common.MessageHub
{
    /// <summary>
    /// A class that takes hub messages of type T; one OnEvent per message type it handles.
    /// </summary>
    public interface ISubscriber<in T>
    {
        void OnEvent(T e);
    }
}
