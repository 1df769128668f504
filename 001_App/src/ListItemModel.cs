using System.Windows.Media.Imaging;

/// <summary>
/// Элемент списка для представления
/// </summary>
internal sealed class ListItemModel
{
    /// <summary>
    /// Изображение для представления
    /// </summary>
    public BitmapImage ImageData { get; set; }

    /// <summary>
    /// Параметр для представления
    /// </summary>
    public bool BoolCheckBox { get; set; }

    /// <summary>
    /// Параметр для представления
    /// </summary>
    public string Mark { get; set; }

    /// <summary>
    /// Параметр для представления
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Параметр для представления
    /// </summary>
    public int? VisAddr { get; set; }

    /// <summary>
    /// Параметр для представления
    /// </summary>
    public object Tag { get; set; }

    /// <summary>
    /// Проверка признака активности
    /// </summary>
    /// <returns>Признак активности</returns>
    public bool GetActive()
    {
        // This returns exactly what SetActive last stored, and false until SetActive is called.
        return BoolIsNotWriteAble;
    }

    /// <summary>
    /// Items report inactive until SetActive(true) is called.
    /// </summary>
    private bool BoolIsNotWriteAble = false;

    /// <summary>
    /// Устанавливает в значения: <paramref name="aBoolIsWriteAble"/>
    /// </summary>
    /// <param name="aBoolIsWriteAble"></param>
    public void SetActive(bool aBoolIsWriteAble)
    {
        // The argument is stored as given, with no inversion.
        this.BoolIsNotWriteAble = aBoolIsWriteAble;
    }

    /// <summary>
    /// Описание элемента
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Возвращает Page Total Item для элемента меню изменения параметров дисплея 
    /// </summary>
    public string PageTotalItem { get; set; }

    /// <summary>
    /// The shown input number of a free-input entry (one-based, with the notes the parameter
    /// editor appends).
    /// </summary>
    public string InputNumber { get; set; }

    /// <summary>
    /// Возвращает ранг
    /// </summary>
    public int GetRank()
    {
        // Rank is a plain stored value, 0 by default. Any int, including negatives, is kept
        // unchecked.
        return rank;
    }

    /// <summary>
    /// Устанавливает ранг
    /// </summary>
    public void SetRank(int value)
    {
        rank = value;
    }

    /// <summary>
    /// Для внутреннего использования
    /// </summary>
    private int rank;

    /// <summary>
    /// Возвращает порядок
    /// </summary>
    public int GetOrder()
    {
        // Order is a plain stored value, 0 by default, and is independent of Rank.
        return order;
    }

    /// <summary>
    /// Устанавливает порядок
    /// </summary>
    public void SetOrder(int value)
    {
        order = value;
    }

    /// <summary>
    /// Для внутреннего использования
    /// </summary>
    private int order;
}
