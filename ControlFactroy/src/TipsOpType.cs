namespace ControlFactroy
{
    /// <summary>
    /// Kind of a tip, passed to TipsNormalForm as its type number.
    /// </summary>
    public enum TipsOpType
    {
        ErrorType = 2
    }
}
