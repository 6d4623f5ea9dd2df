using Obnevio.Project;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The main menu of an application; ConstructMenus fills MainMenu.
    /// </summary>
    public abstract class BPMainMenu
    {
        private readonly LfMainMenu mainMenu = BaseProject.MenuSystem.GetMainMenu("MainMenu");

        public LfMainMenu MainMenu
        {
            get { return this.mainMenu; }
        }

        /// <summary>
        /// Builds the menus once.
        /// </summary>
        public void Construct()
        {
            if (this.mainMenu.Menus.Count == 0)
                ConstructMenus();
        }

        protected abstract void ConstructMenus();
    }

    /// <summary>
    /// A toolbar of the batch processor. Unless told otherwise it follows the application's
    /// toolbar settings (large icons, text).
    /// </summary>
    public class BPToolbar : LfToolbar
    {
        public BPToolbar(string id)
            : base(id)
        {
            FollowAppToolbarSettings = true;
        }

        public bool FollowAppToolbarSettings { get; set; }
    }
}
