namespace CommonCore
{
    /// <summary>
    /// Run-time constants of the common part: where the tree and menu icons are embedded in this
    /// assembly (the calculator's LoadEmbeddedImage names the same folder).
    /// </summary>
    public static class CommonRun
    {
        public static readonly string PictureTreeFolder = "CommonCore.Ikony.Release.";
    }
}
