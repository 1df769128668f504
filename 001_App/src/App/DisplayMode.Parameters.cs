/*
 * The values of DisplayMode that the parameter window's pieces read and that no file of the first
 * commit fills.
 */
namespace App
{
    public static partial class DisplayMode
    {
        /// <summary>
        /// The scale factors of the range lists (FillDigitsComboBox): ten to the powers -3 to 3, the
        /// factors the calculator's counter unit dialog gives each position of the same list, each
        /// with its reciprocal in the list.
        /// </summary>
        public static readonly double[] DecimalValues = { 0.001, 0.01, 0.1, 1, 10, 100, 1000 };

        /// <summary>
        /// The format a modem's init string must have, as ParseInitString reads it: the hint after
        /// the wrong-format message.
        /// </summary>
        public const string InitFormatHint = "[SET]...[END]";

        /// <summary>
        /// The display names of the format list (the other versions read the same list under a
        /// hidden name and hold no data either): empty, so the list stays empty.
        /// </summary>
        public static readonly string[] FormatTexts = new string[0];

        /// <summary>
        /// The access button's tooltip (a hidden string in the other versions): a stable token made
        /// from its name.
        /// </summary>
        public const string ServiceAccessText = "SServiceAccessText";
    }
}
