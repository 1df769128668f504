/// <summary>
/// Набор полей параметра
/// </summary>
internal sealed class FieldSet
{
    /// <summary>
    /// Порядковый номер
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Ключ
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Заголовок
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Значение
    /// </summary>
    public string Value { get; set; }
}
