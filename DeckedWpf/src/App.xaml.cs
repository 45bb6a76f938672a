using System.Windows;

namespace DeckedWpf {
    /// <summary>
    /// The program's start: the core's logging and downloads are set up before anything opens the
    /// card database, then the main window opens.
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// The file given on the command line (a .coll2 collection or a deck), or null.
        /// </summary>
        public static string StartupFilename { get; private set; }

        private void Application_Startup(object sender, StartupEventArgs e) {
            if (e.Args.Length > 0) {
                StartupFilename = e.Args[0];
            }
            DbCrossCoreExtensions.InitDbCrossCore();
            new MainWindow().Show();
        }
    }
}
