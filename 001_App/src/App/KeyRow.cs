namespace App
{
    /// <summary>
    /// One row of KeyManagerDialog's key and password list: its name, the slot it belongs to,
    /// the key or password value and the card's validity, as the list columns bind them.
    /// Written from its callers (it exists nowhere in this program), after the same row of the
    /// Configuration version (KeyListItem).
    /// </summary>
    public sealed class KeyRow
    {
        public string Name { get; set; }

        public string Kind { get; set; }

        public string Value { get; set; }

        public string Validity { get; set; }
    }
}
