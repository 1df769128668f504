using System;
using System.Net;
using System.Web;

/// <summary>
/// Класс для проверки ключа на сервере
/// </summary>
internal sealed class TextCodec
{
    /// <summary>
    /// Метод для конвертации из HEX в ANSI
    /// </summary>
    /// <param name="ascii">HEX-код</param>
    /// <returns>Возвращает ANSI-код</returns>
    public static string HexToText(string ascii)
    {
        string text = string.Empty;
        // Each pair of hex digits becomes one char in the 0-255 range, for example "4142" gives
        // "AB". Odd-length input throws on the final single digit.
        while (ascii.Length > 0)
        {
            text = text + Convert.ToChar(Convert.ToUInt32(ascii.Substring(0, 2), 16)).ToString();
            ascii = ascii.Substring(2, ascii.Length - 2);
        }
        return text;
    }

    /// <summary>
    /// Метод для конвертации из ANSI в HEX
    /// </summary>
    /// <param name="hex">ANSI-код</param>
    /// <returns>Возвращает HEX-код</returns>
    public static string TextToCodes(string hex)
    {
        string result = string.Empty;

        foreach (char current in hex)
        {
            int tmpValue = current;
            // Each UTF-16 char gives at least two lowercase hex digits, for example 'A' gives
            // "41". Chars above 0xFF give more digits, which HexToText then splits differently.
            result += string.Format("{0:x2}", System.Convert.ToUInt32(tmpValue.ToString()));
        }
        return result;
    }

    /// <summary>
    /// Метод для проверки ключа на сервере
    /// </summary>
    /// <param name="keyinput">Код ключа</param>
    /// <returns>Возвращает результат в случае успеха операции</returns>
    public LookupResult LookupOnline(string keyinput)
    {
        // Success starts true, and only the failure paths below set it to false.
        var result = new LookupResult();
        // GET-запрос на сервер с переданным кодом от ключа
        string strRequest = "https://" + "keys.example" + "/sync/set_ks.php?kn=" + HttpUtility.UrlEncode(keyinput);
        var wc = new WebClient { Encoding = System.Text.Encoding.UTF8 };
        string strResponse = string.Empty;
        // обработка сервера на ошибки
        try
        {
            strResponse = wc.DownloadString(strRequest);
        }
        catch
        {
            // After a download failure strResponse stays empty, so the parse below fails too.
            result.Success = false;
        }

        try
        {
            // The payload lies between the first four characters and "ZZZZ", for example
            // "abcdDATAZZZZ" gives "DATA". Without the marker, IndexOf returns -1, the length goes
            // negative and Excerpt stays empty.
            strResponse = strResponse.Substring(4, strResponse.IndexOf("ZZZZ", 4, StringComparison.Ordinal) - 4);
            result.Excerpt = strResponse;
        }
        catch
        {
            result.Success = false;
        }
        return result;
    }

    /// <summary>
    /// Класс для хранения данных о ключе
    /// </summary>
    internal sealed class LookupResult
    {
        /// <summary>
        /// Данные ключа
        /// </summary>
        public string Excerpt = string.Empty;

        /// <summary>
        /// True - операция проверки ключа прошла успешно
        /// </summary>
        public bool Success = true;
    }
}
