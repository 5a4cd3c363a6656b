namespace DispatcherClient
{
    /// <summary>
    /// What LoginBusinessProcessor hands on to the login sink.
    /// </summary>
    public interface ILoginBusinessSink
    {
        void OnCommandSocketConnected();

        void OnSocketDisconnect();

        void OnLoginResponse(LoginResponseBusinessData pLoginResponse);

        void OnLogoutResponse();

        void OnWaitingRequestData(string cmdName);
    }
}
