// Stand-in for a hidden-string accessor (namespace ParameterEditor): each member returns a stable token made from its own hidden name; nothing is decoded.
namespace ParameterEditor
{
    public static partial class DeviceHelper
    {
        public static string DefaultValueText()
        {
            return nameof(DefaultValueText);
        }

        public static string LanguageChangeQuestion()
        {
            return nameof(LanguageChangeQuestion);
        }

        public static string NothingText()
        {
            return nameof(NothingText);
        }
    }
}
