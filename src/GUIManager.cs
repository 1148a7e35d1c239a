/*
 * Switches the main window between its checking and idle states and reports progress, running each
 * set of control changes through Dispatcher.Invoke so a worker-thread caller waits until the UI
 * has applied them. DisableGUIForCheck also clears the previous results, error count, error label
 * and progress bar and turns the activity log back on, while EnableGUIForCheck only restores the
 * controls.
 */
using MahApps.Metro.Controls;
using System.Windows.Controls;

namespace Bulk_Moz_DA_Checker
{
    public static class GUIManager
    {
        public static void DisableGUIForCheck(MainWindow MainWindow)
        {
            // Turned back on because a run that hit three consecutive errors switches the logger
            // off.
            Logger.LoggerOn = true;
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MainWindow.CheckProgress.Value = 0;
                MainWindow.StartButton.IsEnabled = false;
                MainWindow.StopButton.IsEnabled = true;
                MainWindow.MainMenu.IsEnabled = false;
                MainWindow.URlsToCheck.IsEnabled = false;
                MainWindow.ManageMozAPIKey.IsEnabled = false;
                MainWindow.ExportResultsButton.IsEnabled = false;
                MainWindow.ResultsGrid.Items.Clear();
                MainWindow.ErrorsThisRun = 0;
                MainWindow.ErrosThisRunLabel.Content = "";
            });
        }

        public static void EnableGUIForCheck(MainWindow MainWindow)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MainWindow.StartButton.IsEnabled = true;
                MainWindow.StopButton.IsEnabled = false;
                MainWindow.MainMenu.IsEnabled = true;
                MainWindow.URlsToCheck.IsEnabled = true;
                MainWindow.ManageMozAPIKey.IsEnabled = true;
                MainWindow.ExportResultsButton.IsEnabled = true;
            });
        }
        internal static void UpdateProggressBar(MainWindow mainWindow, int processingcounter, int count)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // The double cast avoids integer division; 20 of 45 done gives 20/45*100, about
                // 44.4.
                mainWindow.CheckProgress.Value = (double)processingcounter / count * 100d;
            });
        }
    }
}
