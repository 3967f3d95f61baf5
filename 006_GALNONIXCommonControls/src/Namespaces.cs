// A namespace that 002's call views import without using a type from it. A using compiles only
// against a namespace that holds a type, so it holds this one internal class.

namespace GALNONIX.CommonControls.Utilities
{
    internal static class NamespaceDoc { }
}
