/*
 * Marker business data type that adds no members of its own beyond BusinessData.
 */
namespace BusinessCenter
{
    public class ClearAllDataSucess : BusinessData
    {
        public ClearAllDataSucess()
        { }
    }
}
