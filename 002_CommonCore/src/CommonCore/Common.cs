namespace CommonCore
{
    /// <summary>
    /// Characters the key-list parser strips (MainWindow.ParseIdList): sKlavesaC, the C-key prefix
    /// an id list may carry before its ten-digit ids.
    /// </summary>
    public static class Common
    {
        public static readonly char sKlavesaC = 'C';
    }
}
