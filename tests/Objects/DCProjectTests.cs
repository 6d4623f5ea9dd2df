/*
 * Tests the classification project wrapper. Trained builds and trains a project with two classes,
 * one small text document each, in a temporary folder shared by the class. The tests classify a
 * text after saving and reopening such a project, check that engine failures surface as
 * exceptions, and check the language-name lookup.
 */
using System;
using System.IO;
using DormeTra.Objects;
using DormeTra.RendaVan;
using Xunit;

namespace Tests.Objects
{
    public class DCProjectTests
    {
        /// <summary>
        /// Static, so it is created once; files carry the project name so the tests do not
        /// overwrite each other's files.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dcproject-" + Path.GetRandomFileName())).FullName;

        static string Text(string name, string text)
        {
            string file = Path.Combine(Dir, name + ".txt");
            File.WriteAllText(file, text);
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
                // Trained gave the project the path Dir/job.dcp, so Open finds it there.
                file = Path.Combine(Dir, "job.dcp");
            }
            using (var project = DCProject.Open(file, 0))
            {
                var matches = project.ClassifyText("invoice number 18, total amount due", out DCClass best, out uint confidence, out bool confident);

                Assert.True(confident);
                // Classes[0] is invoice, the class added first, whose document shares most of the
                // text's words.
                Assert.Equal(project.Classes[0].hClass, best.hClass);
                Assert.Equal(2, matches.Count);
                // One match per class, ordered from best to worst confidence.
                Assert.True(matches[0].Confidence > matches[1].Confidence);
            }
        }

        [Fact]
        public void Engine_Errors_AreThrown()
        {
            using (var project = new DCProject(Path.Combine(Dir, "errors.dcp"), 0))
            {
                // The project has no classes and no training, so classifying fails with
                // CSDKException.
                Assert.Throws<CSDKException>(() => project.ClassifyText("text", out _, out _, out _));
                Assert.Throws<InvalidOperationException>(() => project.CalculateBestConfidence(1, 1, 1));
                Assert.Throws<CSDKException>(() => project.AddDocument(project.AddClass("c"), Path.Combine(Dir, "missing.txt"), 0));
            }
            Assert.Throws<CSDKException>(() => DCProject.Open(Path.Combine(Dir, "missing.dcp"), 0));
        }

        [Fact]
        public void GetUILanguage_NamesKnownLanguagesOnly()
        {
            Assert.Equal("English", DCProject.GetUILanguage("LANG_ENG"));
            // An unknown name comes back unchanged.
            Assert.Equal("Klingon", DCProject.GetUILanguage("Klingon"));
        }
    }
}
