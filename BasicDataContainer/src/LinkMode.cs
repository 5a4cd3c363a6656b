/*
 * Lists three link modes, explicitly numbered 0 to 2.
 */
namespace BasicDataContainer
{
    public enum LinkMode
    {
        SingleOneToMore = 0,
        SingleMoreToOne = 1,
        DoubleMoreToMort = 2
    }
}
