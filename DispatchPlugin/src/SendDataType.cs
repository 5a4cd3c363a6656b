namespace DispatchPlugin
{
    /// <summary>
    /// The socket SendBusinessData uses (BusinessCenter.SocketType): call commands go to the
    /// server on the command socket.
    /// </summary>
    public enum SendDataType
    {
        DataType_GroupSvr = 0
    }
}
