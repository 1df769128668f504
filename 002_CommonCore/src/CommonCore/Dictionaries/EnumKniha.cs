namespace CommonCore.Dictionaries
{
    /// <summary>
    /// The message books a status message belongs to; HAL is the one the parameter editor's
    /// repair message names.
    /// </summary>
    public enum EnumKniha
    {
        HAL,
    }
}
