namespace DispatcherClient
{
    /// <summary>
    /// The menu form that waits for an "Account Edit Acknowledge" (ManagePwdFrm).
    /// </summary>
    public interface IMenuFormsBusinessSink
    {
        void AccountEditAcknowledge(string guid, string userName, string result);
    }
}
