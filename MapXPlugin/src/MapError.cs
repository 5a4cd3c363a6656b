namespace MapXPlugin
{
    /// <summary>
    /// Results of MapControl_InitMapFile (as int).
    /// </summary>
    public enum MapError
    {
        ERR_OK = 0,
        ERR_MAPFILE_CANT_OPEN = 1,
        ERR_UN_KNOWN = 2,
    }
}
