// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// interfaces of the interop's VariablesClass (MapXLib).
using System.Collections;

namespace MapXLib
{
    public interface Variable
    {
    }

    public interface CMapXVariables : IEnumerable
    {
    }

    public interface Variables : CMapXVariables
    {
    }
}
