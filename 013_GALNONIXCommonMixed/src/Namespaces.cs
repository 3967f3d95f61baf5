// Namespaces that callers in 002, 009 and 019 import without using a type from them. A using
// compiles only against a namespace that holds a type, so each holds this one internal class.

namespace GALNONIX.Common.Mixed.Application
{
    internal static class NamespaceDoc { }
}

namespace GALNONIX.Common.Mixed.Serialization
{
    internal static class NamespaceDoc { }
}

namespace GALNONIX.Common.Mixed.Time
{
    internal static class NamespaceDoc { }
}
