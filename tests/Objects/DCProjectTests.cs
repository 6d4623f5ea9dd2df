using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DormeTra.Objects;
using DormeTra.RendaVan;
using Xunit;

namespace Tests.Objects
{
    public class DCProjectTests
    {
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dcproject-" + Path.GetRandomFileName())).FullName;

        static string Text(string name, string text)
        {
            string file = Path.Combine(Dir, name + ".txt");
            File.WriteAllText(file, text);
            return file;
        }

        static string Picture(string name, Color color)
        {
            string file = Path.Combine(Dir, name + ".png");
            using (var bmp = new Bitmap(32, 32))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(file);
            }
            return file;
        }

        /// <summary>A trained project with the classes invoice and letter, one text document each.</summary>
        static DCProject Trained(string name)
        {
            var project = new DCProject(Path.Combine(Dir, name + ".dcp"), 0);
            project.AddDocument(project.AddClass("invoice"), Text(name + "-i", "Invoice number 17 total amount due 200 EUR"), 0);
            project.AddDocument(project.AddClass("letter"), Text(name + "-l", "Dear Sir, thank you for your kind letter. Yours sincerely"), 0);
            project.Train();
            return project;
        }

        [Fact]
        public void OpenedProject_ClassifiesATextByItsTrainedClasses()
        {
            string file;
            using (var project = Trained("job"))
            {
                project.Save();
                file = Path.Combine(Dir, "job.dcp");
            }
            using (var project = DCProject.Open(file, 0))
            {
                var matches = project.ClassifyText("invoice number 18, total amount due", out DCClass best, out uint confidence, out bool confident);

                Assert.True(confident);
                Assert.Equal(project.Classes[0].hClass, best.hClass);
                Assert.Equal(2, matches.Count);
                Assert.True(matches[0].Confidence > matches[1].Confidence);
            }
        }

        [Fact]
        public void ClassifyDocument_ByLayout_AndBelowTheThresholdGivesTheAlienClass()
        {
            using (var project = new DCProject(Path.Combine(Dir, "layout.dcp"), 0))
            {
                var dark = project.AddDocument(project.AddClass("dark"), Picture("dark", Color.Black), 0);
                project.AddDocument(project.AddClass("light"), Picture("light", Color.White), 0);
                project.Train();

                project.ClassifyPage(project.CreatePage(dark), out DCClass best, out uint confidence, out bool confident);
                Assert.True(confident);
                Assert.Equal(project.Classes[0].hClass, best.hClass);

                project.ConfidenceThreshold = 100;
                project.ClassifyDocument(Picture("grey", Color.Gray), 0, out best, out confidence, out confident);
                Assert.False(confident);
                Assert.Equal(project.AlienClass.hClass, best.hClass);
            }
        }

        [Fact]
        public void Engine_Errors_AreThrown()
        {
            using (var project = new DCProject(Path.Combine(Dir, "errors.dcp"), 0))
            {
                Assert.Throws<CSDKException>(() => project.ClassifyText("text", out _, out _, out _));
                Assert.Throws<InvalidOperationException>(() => project.CalculateBestConfidence(1, 1, 1));
                Assert.Throws<CSDKException>(() => project.AddDocument(project.AddClass("c"), Path.Combine(Dir, "missing.txt"), 0));
            }
            Assert.Throws<CSDKException>(() => DCProject.Open(Path.Combine(Dir, "missing.dcp"), 0));
        }

        [Fact]
        public void MetaAndStopWords_ShapeTheProcessedText_AndSurviveSaving()
        {
            using (var project = Trained("words"))
            {
                project.SetStopWords(LANGUAGES.LANG_ENG, new[] { new DCStopWord() { Word = "the" } }.ToList());
                project.SetMetaWords(LANGUAGES.LANG_ENG, new[] { new DCMetaWord() { Pattern = @"\d+", Value = "NUMBER" } }.ToList());
                string file = Text("words-q", "Pay the 200 EUR");

                Assert.Equal("pay the 200 eur", project.ProcessedText(file, 0, DormeTra.ArgTypes.DCTextProcessorPhase.DCTP_WORDS));
                Assert.Equal("pay NUMBER eur", project.ProcessedText(file, 0, DormeTra.ArgTypes.DCTextProcessorPhase.DCTP_METAWORDS));
                Assert.False(project.IsTrained());
                Assert.Equal("NUMBER", project.GetMetaWords(LANGUAGES.LANG_ENG).Single().Value);
                Assert.Empty(project.GetStopWords(LANGUAGES.LANG_GER));
            }
        }

        [Fact]
        public void GetUILanguage_NamesKnownLanguagesOnly()
        {
            Assert.Equal("English", DCProject.GetUILanguage("LANG_ENG"));
            Assert.Equal("Klingon", DCProject.GetUILanguage("Klingon"));
        }
    }
}
