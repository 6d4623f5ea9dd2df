/*
 * Runs the engine wrapper's jobs one by one, each test on a fresh Engine with one Document already
 * added. Pages come from small TIFF files that WriteTiff builds byte by byte in a temporary
 * folder, and LoadPage and Info turn such a file into a page and read its image data back. Dispose
 * frees the engine and deletes the folder after each test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DormeTra.RendaVan;
using Xunit;

namespace Tests.RendaVan
{
    /// <summary>
    /// The wrapper's jobs (engine, documents, images, zones, form templates, classification,
    /// settings) on the stand-in engine. No licence can be loaded (J1), and what needs one is
    /// refused the same way.
    /// </summary>
    public class EngineJobsTests : IDisposable
    {
        /// <summary>
        /// The HRESULT as the signed int that COMException.ErrorCode carries; unchecked is needed
        /// because 0x80040112 is above int.MaxValue.
        /// </summary>
        const int CLASS_E_NOTLICENSED = unchecked((int)0x80040112);
        readonly string dir = Path.Combine(Path.GetTempPath(), "rendavan-" + Guid.NewGuid().ToString("N"));
        readonly Engine engine = new Engine();
        readonly Document document;

        /// <summary>
        /// xUnit builds a new instance for each test, so each starts with exactly one document; the
        /// counts in J2 build on that.
        /// </summary>
        public EngineJobsTests()
        {
            Directory.CreateDirectory(dir);
            engine.GetDocuments(out Documents documents);
            documents.Add(out document);
        }

        public void Dispose()
        {
            engine.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>Writes a white 8-bit grey TIFF with one frame (IFD) per size, at 300 dpi.</summary>
        internal static string WriteTiff(string dir, params Size[] frames)
        {
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".tif");
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // Little-endian TIFF header; BinaryWriter writes every number little-endian too.
                w.Write(new byte[] { 0x49, 0x49, 42, 0 });
                // Offset of the first IFD, directly after the 8 header bytes.
                w.Write(8);
                for (int i = 0; i < frames.Length; i++)
                {
                    Size s = frames[i];
                    // The IFD is a 2-byte count, 11 entries of 12 bytes and a 4-byte next offset,
                    // followed by the pixels and then the resolution value. For a first frame of
                    // 200x100: ifd = 8, data = 8 + 2 + 132 + 4 = 146, dpi = 146 + 20000 = 20146.
                    long ifd = w.BaseStream.Position, data = ifd + 2 + 11 * 12 + 4, dpi = data + s.Width * s.Height;
                    var tags = new[] { new[] { 256, 4, s.Width }, new[] { 257, 4, s.Height }, new[] { 258, 3, 8 }, new[] { 259, 3, 1 },
                        new[] { 262, 3, 1 }, new[] { 273, 4, (int)data }, new[] { 277, 3, 1 }, new[] { 279, 4, s.Width * s.Height },
                        new[] { 282, 5, (int)dpi }, new[] { 283, 5, (int)dpi }, new[] { 296, 3, 2 } };
                    w.Write((short)tags.Length);
                    foreach (int[] t in tags)
                    {
                        w.Write((short)t[0]);
                        w.Write((short)t[1]);
                        // Every entry has a count of 1 and its value in the last 4 bytes; both
                        // resolution entries hold the offset dpi, where the one shared 300/1 value
                        // is written.
                        w.Write(1);
                        w.Write(t[2]);
                    }
                    // The next IFD starts after the 8-byte resolution value (20146 + 8 = 20154 in
                    // the example); 0 ends the chain after the last frame.
                    w.Write(i == frames.Length - 1 ? 0 : (int)(dpi + 8));
                    w.Write(Enumerable.Repeat((byte)255, s.Width * s.Height).ToArray());
                    w.Write(300);
                    w.Write(1);
                }
            }
            return file;
        }

        Page LoadPage(int width = 200, int height = 100)
        {
            document.LoadImage(WriteTiff(dir, new Size(width, height)), -1, -1, out Page page);
            return page;
        }

        static ImageInfo Info(Page page)
        {
            page.GetImage(out DormeTra.RendaVan.Image image);
            image.ImageInfo(IMAGEINDEX.II_CURRENT, out ImageInfo info);
            return info;
        }

        [Fact]
        public void J1_Engine_RefusesEveryLicence_AndNamesTheRefusal()
        {
            string licence = Path.Combine(dir, "licence.lcxz");
            File.WriteAllText(licence, "");
            // Init with the licence fails too; its error code is named by GetErrorInfo below.
            COMException refused = Assert.Throws<COMException>(() => engine.Init("Company", "Product", licence, "key"));
            Assert.Equal(CLASS_E_NOTLICENSED, Assert.Throws<COMException>(() => engine.LoadLicenseFile(licence, 1, 2)).ErrorCode);
            Assert.Equal("", engine.SerialNumber);

            Assert.NotEmpty(engine.GetErrorInfo(refused.ErrorCode, out string name));
            Assert.Equal("CLASS_E_NOTLICENSED", name);
        }

        [Fact]
        public void J2_Documents_AddFindRemove_RaiseTheirEvents()
        {
            engine.GetDocuments(out Documents documents);
            int added = 0, removed = 0;
            Documents.DocumentAddedHandler onAdded = (d, id) => added = id;
            documents.OnDocumentAdded += onAdded;
            documents.OnDocumentRemoved += (d, id) => removed = id;

            documents.Add(out Document second);
            documents.ItemByUniqueID(second.UniqueID, out Document found);
            // Two: the document the constructor added plus second.
            Assert.Equal(2, documents.Count);
            Assert.Equal(second.UniqueID, found.UniqueID);
            Assert.Equal(second.UniqueID, added);

            documents.OnDocumentAdded -= onAdded;
            documents.Add(out Document third);
            // Still second's ID, because adding third happens after the handler was removed.
            Assert.Equal(second.UniqueID, added);

            documents.Remove(second);
            Assert.Equal(second.UniqueID, removed);
            // Third was added and second removed, so the count is two again.
            Assert.Equal(2, documents.Count);
        }

        [Fact]
        public void J3_LoadImage_GivesAPagePerFrame_WithItsSizeAndResolution()
        {
            document.LoadImage(WriteTiff(dir, new Size(200, 100), new Size(50, 80)), -1, -1, out Page first);
            document.GetPages(out Pages pages);

            Assert.Equal(2, pages.Count);
            // Index 1 gives the 50x80 frame, so page indexes start at 0.
            pages.GetItem(1, out Page second);
            ImageInfo info = Info(second);
            Assert.Equal(new[] { 50, 80, 300 }, new[] { info.Width, info.Height, info.DPIX });
            Assert.Equal(200, Info(first).Width);
        }

        [Fact]
        public void J5_UserZones_KeepTheirRectangles()
        {
            Page page = LoadPage();
            page.GetUserZones(out UserZones zones);
            zones.Add((ZONETYPE)0, -1, out UserZone zone);
            var a = new IPRORECT { left = 10, top = 10, Width = 20, Height = 20 };
            var b = new IPRORECT { left = 40, top = 5, Width = 10, Height = 10 };
            zone.AddRect(ref a);
            zone.AddRect(ref b);

            Assert.Equal(1, zones.Count);
            IPRORECT bounds = zone.BoundingRect;
            // Bounding box of a (x 10..30, y 10..30) and b (x 40..50, y 5..15): left 10, top 5,
            // width 50 − 10 = 40, height 30 − 5 = 25.
            Assert.Equal(new[] { 10, 5, 40, 25 }, new[] { bounds.left, bounds.top, bounds.Width, bounds.Height });
        }

        [Fact]
        public void J8_SavingThePageImage_WritesIt()
        {
            Page page = LoadPage(120, 40);
            string png = Path.Combine(dir, "page.png");

            page.SaveImage(png, IMF_FORMAT.FF_PNG, IMAGEINDEX.II_CURRENT, false);

            using (var saved = new Bitmap(png))
                Assert.Equal(new Size(120, 40), saved.Size);
        }

        [Fact]
        public void J10_FormTemplateLibraries_AreKept()
        {
            engine.GetFormTemplateLibraries(out FormTemplateLibraries libraries);
            libraries.Add("Forms", out FormTemplateLibrary library);

            // One library after a single Add, and the new library holds no templates yet.
            Assert.Equal(new[] { "1", "Forms", "0" }, new[] { libraries.Count.ToString(), library.Name, library.Count.ToString() });
        }

        [Fact]
        public void J11_ClassifierProjects_KeepTheirClasses()
        {
            engine.GetDocumentClassifierProjects(out DocumentClassifierProjects projects);
            projects.Add("Mail", null, out DocumentClassifierProject project);
            project.Add("Invoices", out DocumentClassifierClass invoices);

            project.GetItem("Invoices", out DocumentClassifierClass found);
            Assert.Equal("Invoices", found.Name);
            Assert.Equal(1, project.Count);
        }

        [Fact]
        public void J13_Settings_SaveAndLoadTheirValues()
        {
            engine.GetSettingManager(out SettingManager settings);
            settings.AddBasicSetting("Job.Threshold", 5, 0, out SettingNode node);
            settings.AddBasicSetting("Job.Name", "first", 0, out SettingNode _);
            string file = Path.Combine(dir, "settings.xml");

            // Set as the string "7"; it is read back below as the integer 7, and the node's type
            // stays INTEGER.
            settings.SetSettingValue("Job.Threshold", 0, "7");
            settings.Save(file, false, false);
            settings.SetSettingValue("Job.Threshold", 0, 9);
            settings.SetSettingValue("Job.Name", 0, "second");
            // Threshold is expected back at its saved 7, while Name keeps "second" although
            // "first" was its value when the file was saved.
            settings.Load(file);

            Assert.Equal(7, settings.GetSettingValue("Job.Threshold", 0));
            Assert.Equal("second", settings.GetSettingValue("Job.Name", 0));
            Assert.Equal(STSTYPES.INTEGER, node.Type);
        }
    }
}
