namespace MsgBox
{
    /// <summary>
    /// Buttons of a message box (both spellings are used by the callers)
    /// </summary>
    public enum MsgBoxButtons
    {
        OK,
        OKCancel,
        YesNo,
        YESNO = YesNo,
    }

    /// <summary>
    /// Icon of a message box
    /// </summary>
    public enum MsgBoxIcon
    {
        Information,
        Warning,
        Chat,
        INFORMATION = Information,
    }

    /// <summary>
    /// The button that closed a message box
    /// </summary>
    public enum MsgBoxDialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        YES = Yes,
        NO = No,
    }
}
