namespace App.Configuration
{
    /// <summary>
    /// One row of the key list in DeviceKeysWindow: the key or password name, its user level,
    /// its state and its expiry, as the list columns bind them.
    /// </summary>
    public sealed class KeyListItem
    {
        public string KeyName { get; set; }

        public string AccessLevel { get; set; }

        public string KeyValue { get; set; }

        public string Expiration { get; set; }
    }
}
