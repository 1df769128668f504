namespace CommonCore.Localization
{
    /// <summary>
    /// Localized short texts of the common part. No text of them exists in the tree, so each is
    /// read off its name.
    /// </summary>
    public static class LRS
    {
        // The unit a counter's reciprocal digit is counted per.
        public static string Cr1 => "Cr1";
    }
}
