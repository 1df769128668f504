using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using CommonCore;
using Xunit;

namespace App.Tests
{
    public class CommonCoreTests
    {
        // Language switch: the id picks the culture, the decimal separator, the one language flag
        // and the date formats.
        [Theory]
        [InlineData(16, "en-SG", ".", CultureHelper.DATUM_FORMAT, true, false)]
        [InlineData(1, "en-US", ".", CultureHelper.DATUM_FORMAT_US, false, true)]
        [InlineData(99, "en-US", ".", CultureHelper.DATUM_FORMAT_US, false, true)]
        [InlineData(3, "cs-CZ", null, CultureHelper.DATUM_FORMAT_US, false, false)]
        public void NastavJazykID_SetsCultureFlagsAndFormats(int id, string culture, string separator, string format, bool engUs, bool engGb)
        {
            CultureHelper.nastavJazykID(id);

            Assert.Equal(culture, CultureHelper.zvolenyCulture.Name);
            Assert.Equal(separator ?? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,
                CultureHelper.zvolenyCulture.NumberFormat.NumberDecimalSeparator);
            Assert.Equal(format, CultureHelper.FormatCasu);
            Assert.Equal(engUs, CultureHelper.JeENG_US);
            Assert.Equal(engGb, CultureHelper.JeENG_GB);
        }

        [Fact]
        public void NastavJazykID_ObsoleteIdClearsFlagsButKeepsCulture()
        {
            CultureHelper.nastavJazykID(1);
            CultureHelper.nastavJazykID(11);

            Assert.Equal("en-US", CultureHelper.zvolenyCulture.Name);
            Assert.False(CultureHelper.JeENG_GB);
        }

        [Fact]
        public void NastavCulture_AppliesChosenCultureOrArgumentToThread()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            CultureInfo beforeUi = Thread.CurrentThread.CurrentUICulture;
            try
            {
                CultureHelper.nastavJazykID(15);
                CultureHelper.nastavCulture();
                Assert.Equal("de-DE", CultureHelper.dejCulture().Name);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);

                CultureHelper.nastavCulture(CultureInfo.InvariantCulture);
                Assert.Equal(CultureInfo.InvariantCulture, CultureHelper.dejCulture());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
                Thread.CurrentThread.CurrentUICulture = beforeUi;
            }
        }

        // Icon lookup: type -> icon code -> name; a type past the table gives "brak", a code
        // without a name gives the resource text for "not found".
        [Theory]
        [InlineData(1, "bookmarks_white")]
        [InlineData(8, "bookmark_white")]
        [InlineData(200, "brak")]
        public void Ikony_TypeGivesIconName(byte typ, string nazev)
        {
            Assert.Equal(nazev, Ikony.DejStringIkony(Ikony.DejTypIcony(typ)));
        }

        [Fact]
        public void Ikony_UnknownCodeGivesNotFoundText()
        {
            Assert.Equal(CommonCore.Properties.Resources.sNenalezeno, Ikony.DejStringIkony(80));
            Assert.False(string.IsNullOrEmpty(Ikony.DejStringIkony(80)));
        }

        [Fact]
        public void Dict_Zobrazeni_KeysAreIndexes()
        {
            Dictionary<object, string> dict = CommonParam.Dict_Zobrazeni(new[] { "a", "b", "c" });

            Assert.Equal(new object[] { 0, 1, 2 }, dict.Keys);
            Assert.Equal("c", dict[2]);
        }

        [Fact]
        public void Dict_Zobrazeni_Hodnoty_PairsValuesWithTexts()
        {
            Dictionary<object, string> dict = CommonParam.Dict_Zobrazeni_Hodnoty(
                CommonParam.TxtPoleObjemyVystup_hodnoty, new[] { "NF", "VF", "E", "I" });

            Assert.Equal(new object[] { 0, 1, 3, 4 }, dict.Keys);
            Assert.Equal("E", dict[3]);
        }

        [Fact]
        public void Dict_OD_DO_UpperBoundIsExcluded()
        {
            Dictionary<object, string> dict = CommonParam.Dict_OD_DO(3, 6);

            Assert.Equal(new object[] { 3, 4, 5 }, dict.Keys);
            Assert.Equal("5", dict[5]);
        }
    }
}
