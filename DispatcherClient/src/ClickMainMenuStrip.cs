namespace DispatcherClient
{
    /// <summary>
    /// The item of the main menu that MainMenuStrip.OnClickMainMenuFunction reports.
    /// </summary>
    public enum ClickMainMenuStrip
    {
        Language,
        Map,
        Setting,
        ChangePsw,
        ChangeCallID,
        About,
        ReLogin,
        Exit
    }
}
