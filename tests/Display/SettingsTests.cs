/*
 * Checks that the image-below-text layout and the splitter distance chosen in one run of the
 * program are back when the program is started again on the same repository.
 */
using System.Windows.Forms;
using Obnevio.BatchProcessor.UI;
using Obnevio.Project;
using Xunit;

namespace Tests.Display
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel.
    /// </summary>
    [Collection("Main window")]
    public class SettingsTests
    {
        [Fact]
        public void TheImageAndTextLayout_AndTheSplitterPlace_AreKeptForTheNextRun()
        {
            using (RunningProgram program = new RunningProgram())
            {
                program.OnUI(() => BaseProject.CommandManager["View.ImageBelowText"].Click(null));
                program.OnUI(() => ((SplitContainer)program.Display.ImageControl.Parent.Parent).SplitterDistance = 100);
            }
            using (RunningProgram program = RunningProgram.Restart())
            {
                SplitContainer panes = program.OnUI(() => (SplitContainer)program.Display.ImageControl.Parent.Parent);
                Assert.Equal(ImageTextDisplayStyle.ImageBelowtext, program.OnUI(() => program.Display.DisplayStyle));
                // The range allows one pixel either way.
                Assert.InRange(program.OnUI(() => panes.SplitterDistance), 99, 101);
            }
        }
    }
}
