using System;  
using System.Collections.Generic;  
using System.Linq;  
  
using System.Windows;  
using MahApps.Metro.Controls;  
using System.Windows.Controls;  
using Newtonsoft.Json;  
using System.Threading.Tasks;  
using System.Threading;  
using System.Net;  
using System.Net.Http;  
  
using System.Windows.Documents;  
using System.Windows.Automation.Peers;  
using System.Windows.Automation.Provider;  
using Bulk_Moz_DA_Checker.Properties;  
using System.Diagnostics;  
using System.Web;  
  
namespace Bulk_Moz_DA_Checker  
{  
    public partial class MainWindow : MetroWindow  
    {  
  
        public bool WebsiteRememberLoadRunComplete = false;  
        public CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();  
        public int ErrorsThisRun = 0;  
  
        /// <summary>  
        /// Cancellation token for waiting in loops  
        /// </summary>  
        public CancellationToken CancellationToken;  
  
        public MainWindow()  
        {  
            InitializeComponent();  
            LoadRemembers();  
            // The result is discarded; startup carries on after the error window when the request
            // fails.
            CheckForInternetConnection();  
  
            IntroWindow introWindow = new IntroWindow();  
            // The intro window is shown first and the main window hidden until something else
            // shows it again.
            introWindow.IntroBrowser.Navigate("https://intro.example/free-software/intro-page?software=bulk-moz-da-checker");  
            introWindow.Show();  
            Application.Current.MainWindow.Hide();  
        }  
  
  
        /// <summary>
        /// Any exception from the request, not only a network failure, is reported as no
        /// connection.
        /// </summary>
        public static bool CheckForInternetConnection()  
        {  
            try  
            {  
                using (var client = new WebClient())  
                using (client.OpenRead("http://www.google.com"))  
                    return true;  
            }  
            catch  
            {  
                new ShowErrors(new List<string>() { "Internet connection must be present" });  
                return false;  
            }  
        }  
  
        /// <summary>  
        /// Load the last settings as user typed them  
        /// </summary>  
        private void LoadRemembers()  
        {  
            // Load the users websites as they had them last in cleartext  
            URlsToCheck.Text = Properties.Settings.Default.RememberWebsites;  
        }  
        #region Button clicks  
  
        /* Top buttons etc */  
        private void exitThis(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>  
        /// When the hyperlink in the results is clicked  
        /// </summary>  
        private void DG_Hyperlink_Click(Object sender, RoutedEventArgs e)  
        {
            string url = ((Hyperlink)e.OriginalSource).NavigateUri.ToString();
            Process.Start("http://" + url);
            ResultsGrid.UnselectAllCells();
            // Clearing the selection and refreshing redraws the row after the link click.
            ResultsGrid.Items.Refresh();
        }
  
        private void ManageMozAPIKeyButtonClick(object sender, RoutedEventArgs e)  
        {  
            new MozSettings(this);  
        }  
  
        private void StartCheckButtonClick(object sender, RoutedEventArgs e)  
        {  
            // Check everything we need is present  
            if (!CheckForEverythingWeNeedToStart(this))  
            {  
                return;  
            }  
  
            Logger.LoggerOn = true;  
            Logger.AddToActivityLog("Checking...");  
  
            GUIManager.DisableGUIForCheck(this);  
  
            // A fresh source for each run, because a cancelled one stays cancelled and would end
            // the next run at once.
            CancellationTokenSource = new CancellationTokenSource();  
            CancellationToken token = CancellationTokenSource.Token;  
  
            // One URL a line, with CRLF or bare LF line endings; blank and whitespace-only lines
            // are dropped.
            List<string> PropertiesToCheck = URlsToCheck.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Where(url => !string.IsNullOrWhiteSpace(url)).ToList();  
  
            // Do the checking  
            Task.Run(() =>  
            {  
                MozCheckingHandler mozCheckingHandler = new MozCheckingHandler();  
                mozCheckingHandler.StartCheck(this, PropertiesToCheck, token);  
                // A cancelled run leaves the GUI alone: Stop has re-enabled it already, and a new
                // run may have started since.
                if (!token.IsCancellationRequested)
                {
                    GUIManager.EnableGUIForCheck(this);  
                }
  
            }, CancellationTokenSource.Token);  
        }  
  
        /// <summary>  
        /// Check everything we need has been entered etc  
        /// </summary>  
        private bool CheckForEverythingWeNeedToStart(MainWindow MainWindow)  
        {  
            List<string> ErrorList = new List<string>();  
  
            // Check for Moz access ID  
            if (Properties.Settings.Default.MozAccessID.Length == 0)  
            {  
                ErrorList.Add("Please enter a valid MOZ access ID");  
            }  
  
            // Check for Moz secret key  
            if (Properties.Settings.Default.MozSecretKey.Length == 0)  
            {  
                ErrorList.Add("Please enter a your MOZ secret key");  
            }  
  
            // Only an empty box is rejected; whitespace or blank lines pass and give an empty
            // list.
            if (MainWindow.URlsToCheck.Text.Length == 0)  
            {  
                ErrorList.Add("Please enter some websites or URLs to check");  
            }  
  
            if (ErrorList.Count > 0)  
            {  
                new ShowErrors(ErrorList);  
                return false;  
            }  
  
            return true;  
        }  
  
        private void StopCheckButtonClick(object sender, RoutedEventArgs e)  
        {  
            // The GUI is re-enabled before the background loop has actually stopped, so Start can
            // be pressed while the old run is still winding down.
            GUIManager.EnableGUIForCheck(this);  
            Logger.AddToActivityLog("Check stopped.");  
            Logger.LoggerOn = false;  
  
            // Cancellation goes through the token passed to StartCheck; a Task.Run that has
            // already begun keeps running until the handler observes it.
            CancellationTokenSource.Cancel();  
        }  
  
        private void ExportResultsButtonClick(object sender, RoutedEventArgs e)  
        {  
            ExportAsCSV.ExportResultsAsCSV(this);  
  
        }  
  
        private void URlsToCheck_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)  
        {  
            // Both mouse-up and key-up save the whole list, so it is restored by LoadRemembers on
            // next start.
            Properties.Settings.Default.RememberWebsites = URlsToCheck.Text;  
            Properties.Settings.Default.Save();  
        }  
  
        private void URlsToCheck_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)  
        {  
            Properties.Settings.Default.RememberWebsites = URlsToCheck.Text;  
            Properties.Settings.Default.Save();  
  
        }  
  
        /// <summary>  
        /// Show me the form to submit the bug  
        /// </summary>  
        private void showSubmitBug(object sender, RoutedEventArgs e)  
        {  
            new SubmitBug(this);  
        }  
  
        #endregion Button clicks  
    }  
  
    /// <summary>
    /// Deserialisation target for a server reply, with two string fields.
    /// </summary>
    public class ServerMessage  
    {  
  
        /// <summary>  
        /// The message to show on the server after a free credits issue approved  
        /// </summary>  
        public string MessageToShow { get; set; }  
  
        /// <summary>  
        /// The kill messagewe receive from the server  
        /// </summary>  
        public string KillSwitch { get; set; }  
    }  
}  
