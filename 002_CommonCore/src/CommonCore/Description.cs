namespace CommonCore
{
    /// <summary>
    /// Texts the archive browser uses (FileSelectWindow): ArchiveFileHeader is the signature a stored archive
    /// file starts with (the archive store is an SQLite database file, DatabaseStore), TitleSeparator the
    /// separator of the archive window's title parts.
    /// </summary>
    public static class Description
    {
        public static readonly string ArchiveFileHeader = "SQLite format 3";

        public static readonly string TitleSeparator = " - ";
    }
}
