namespace DispatchPlugin
{
    /// <summary>
    /// Window messages used to drag a borderless window by its body.
    /// </summary>
    public static class WinMessageConst
    {
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int HTCAPTION = 2;
    }
}
