using System.IO;
using DormeTra.FormProc;
using Xunit;

namespace Tests.FormProc
{
    // One class: the native engine keeps one initialisation for the process.
    public class EngineTests
    {
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "formproc-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ProcessPage_WritesTheResultForTheImageIntoTheOutputFolder()
        {
            string dir = NewDir(), img = Path.Combine(dir, "form.png"), def = Path.Combine(dir, "invoice.opfd");
            File.WriteAllBytes(img, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            File.WriteAllText(def, "");
            Assert.Equal(0, Engine.OPFP_Init("Company", "Product", 0));
            try
            {
                Assert.Equal(0, Engine.OPFP_ProcessPage(img, 2, new[] { def }, dir, "en-US", null));
                string result = File.ReadAllText(Path.Combine(dir, "form.png.2.xml"));
                Assert.Contains("format=\"PNG\"", result);
                Assert.Contains("<Definition file=\"" + def + "\"", result);
            }
            finally { Engine.OPFP_Quit(); }
        }

        [Fact]
        public void Process_WritesAResultForEachImageOfTheFolder()
        {
            string input = NewDir(), output = NewDir();
            File.WriteAllText(Path.Combine(input, "a.tif"), "II*\0");
            File.WriteAllText(Path.Combine(input, "b.tif"), "MM\0*");
            Assert.Equal(0, Engine.OPFP_Init("Company", "Product", 0));
            try
            {
                Assert.Equal(0, Engine.OPFP_Process(input, null, output, "en-US"));
                Assert.True(File.Exists(Path.Combine(output, "a.tif.0.xml")));
                Assert.True(File.Exists(Path.Combine(output, "b.tif.0.xml")));
            }
            finally { Engine.OPFP_Quit(); }
        }

        [Fact]
        public void Calls_FailBeforeInitAndForMissingFiles()
        {
            string dir = NewDir(), img = Path.Combine(dir, "form.png");
            File.WriteAllText(img, "");
            Assert.NotEqual(0, Engine.OPFP_ProcessPage(img, 0, null, dir, "en-US", null));
            Assert.NotEqual(0, Engine.OPFP_Init("", "Product", 0));
            Assert.Equal(0, Engine.OPFP_Init("Company", "Product", 0));
            try
            {
                Assert.NotEqual(0, Engine.OPFP_ProcessPage(Path.Combine(dir, "missing.png"), 0, null, dir, "en-US", null));
                Assert.NotEqual(0, Engine.OPFP_ProcessPage(img, 0, new[] { Path.Combine(dir, "missing.opfd") }, dir, "en-US", null));
                Assert.False(File.Exists(Path.Combine(dir, "form.png.0.xml")));
            }
            finally { Engine.OPFP_Quit(); }
            Assert.NotEqual(0, Engine.OPFP_DiagRule("field", 0, 0));
        }
    }
}
