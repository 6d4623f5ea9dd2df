/*
 * Runs the form processing engine on one page: it is initialised, processes an eight-byte file
 * named form.png against an empty definition file, and writes an XML result into the given folder.
 * OPFP_Quit runs in finally, so the engine is shut down even when an assertion fails.
 */
using System.IO;
using DormeTra.FormProc;
using Xunit;

namespace Tests.FormProc
{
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
                Assert.Equal(0, Engine.OPFP_ProcessPage(img, 0, new[] { def }, dir, "en-US", null));
                // The result file is named after the image file, with .0.xml added.
                string result = File.ReadAllText(Path.Combine(dir, "form.png.0.xml"));
                Assert.Contains("format=\"PNG\"", result);
                Assert.Contains("<Definition file=\"" + def + "\"", result);
            }
            finally { Engine.OPFP_Quit(); }
        }
    }
}
