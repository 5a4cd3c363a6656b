// Stand-in for the maker's CSV library, which can't be had here. Some callers also carry
// `using LINQtoCSV;` while using nothing from it; a using directive needs the namespace to
// exist, and a namespace exists only through a type in it, hence this empty internal one.
namespace LINQtoCSV
{
    internal static class NamespacePlaceholder
    {
    }
}
