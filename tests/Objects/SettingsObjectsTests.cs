/*
 * Checks the barcode-type and code-page setting objects: chosen types are kept in the given
 * SettingCollection, unsupported types and code pages are refused, and characters convert both
 * ways.
 */
using DormeTra.ArgTypes;
using DormeTra.Objects;
using Xunit;

namespace Tests.Objects
{
    public class SettingsObjectsTests
    {
        [Fact]
        public void BarTypes_KeepTheCurrentTypesPerSettingCollection()
        {
            var settings = new SettingCollection();
            var bars = new BarTypes(settings);
            bars.Current = new[] { BAR_TYPE.BAR_EAN13, BAR_TYPE.BAR_QR };

            // A second BarTypes over the same collection reads what the first set; one without a
            // collection has defaults that include CODE39.
            Assert.Equal(new[] { BAR_TYPE.BAR_EAN13, BAR_TYPE.BAR_QR }, new BarTypes(settings).Current);
            Assert.Contains(BAR_TYPE.BAR_CODE39, new BarTypes().Current);
            Assert.Equal("EAN13", BarTypes.GetName(BAR_TYPE.BAR_EAN13));
        }

        [Fact]
        public void BarTypes_CheckCompatibility_RefusesTypesTheEngineLacks()
        {
            var bars = new BarTypes();
            Assert.True(bars.CheckCompatibility(new[] { BAR_TYPE.BAR_CODE128 }));
            Assert.False(bars.CheckCompatibility(new[] { BAR_TYPE.BAR_CODE128, (BAR_TYPE)40 }, out BAR_TYPE[] result));
            // The out array keeps only the accepted types.
            Assert.Equal(new[] { BAR_TYPE.BAR_CODE128 }, result);
            Assert.Throws<CSDKException>(() => bars.Current = new[] { (BAR_TYPE)40 });
        }

        [Fact]
        public void CodePages_ConvertAndCheckInTheCurrentCodePage()
        {
            var pages = new CodePages(new SettingCollection());
            pages.Current = "iso-8859-1";

            pages.ConvertUnicodeToCodePage('é', out byte[] bytes);
            // In ISO-8859-1, é is the single byte 0xE9.
            Assert.Equal(new byte[] { 0xE9 }, bytes);
            // Number of bytes to read; passed by ref, so the call may change it.
            nuint length = 1;
            pages.ConvertCodePageToUnicode(new byte[] { 0xE9 }, ref length, out char c);
            Assert.Equal('é', c);
            // The euro sign has no ISO-8859-1 byte.
            Assert.Throws<CSDKException>(() => pages.ConvertUnicodeToCodePage('€', out bytes));
            Assert.Throws<CSDKException>(() => pages.Current = "no-such-page");
            Assert.Contains("utf-8", CodePages.CodePageNames);
        }
    }
}
