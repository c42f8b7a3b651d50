// Stand-in for the Eppy library: its Tuple is System.Tuple, so the namespace holds nothing the code uses.
namespace Eppy
{
    internal static class Namespace { }
}
