/*
 * Kinds of decoder application, with Unknown as the zero default.
 */
namespace JTAlertV2.Services.Wsjtx
{
    public enum WsjtxAppType
    {
        Unknown = 0,
        Wsjtx = 1,
        Jtdx = 2,
        Mshv = 3
    }
}
