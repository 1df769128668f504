namespace CommonCore
{
    /// <summary>
    /// Texts the archive browser uses (FileSelectWindow): cuj is the signature a stored archive
    /// file starts with (the archive store is an SQLite database file, DatabaseStore), voo the
    /// separator of the archive window's title parts.
    /// </summary>
    public static class Description
    {
        public static readonly string cuj = "SQLite format 3";

        public static readonly string voo = " - ";
    }
}
