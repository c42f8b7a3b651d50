// Stand-in for LWF's CustomLoader namespace (asset bundle loaders); the code imports it but uses nothing from it.
namespace CustomLoader
{
    internal static class Namespace { }
}
