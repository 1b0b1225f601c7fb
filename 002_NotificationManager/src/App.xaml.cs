using System;
using System.Linq;
using System.Windows;

namespace NotificationManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static bool SilentMode;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            SilentMode = e.Args.Any(arg => String.Equals(arg, "/silent", StringComparison.OrdinalIgnoreCase));
            // The MainWindow constructor closes the window before InitializeComponent when policy,
            // the silent throttle, an empty silent result or an error ends the run. Show would
            // throw on that closed window, and no window would ever end the application.
            MainWindow mainWindow = new MainWindow();
            if (mainWindow.IsInitialized)
            {
                mainWindow.Show();
            }
            else
            {
                Shutdown();
            }
        }
    }
}
