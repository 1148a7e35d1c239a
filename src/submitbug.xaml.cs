/*
 * Modal bug-report form, owned by and centred on the window passed in, that posts its three text
 * fields plus a fixed application name as form data. The constructor returns only after the form
 * closes.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows;

namespace Bulk_Moz_DA_Checker
{
    public partial class SubmitBug : MetroWindow
    {
        public object _mainWindow;
        public SubmitBug(object mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;
            // The dynamic cast lets the call bind at runtime to the DependencyObject overload; an
            // argument of any other type throws here.
            this.Owner = Window.GetWindow((dynamic)mainWindow);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowDialog();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SubmitBugClick(object sender, RoutedEventArgs e)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                // These keys are the form field names the endpoint receives.
                var values = new Dictionary<string, string>
                {
                    { "ExpectedOutcome", this.ExpectedOutcome.Text },
                    { "Application", "bulk-moz-da-checker"},
                    { "DataEntered", this.DataEntered.Text},
                    { "ActualOutcome", this.ActualOutcome.Text}
                };

                HttpContent content = new FormUrlEncodedContent(values);
                // Blocks the UI thread until the post finishes; a failed post or an error status
                // shows an error and keeps the window open, so the report can be sent again.
                try
                {
                    var response = httpClient.PostAsync("http://www.bugreports.example/submit-bug", content).Result;
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception)
                {
                    new ShowErrors(new List<string>() { "Problem sending the report" });
                    return;
                }
            }

            // Reached only after a success status; the form then closes itself.
            MessageBox.Show("Thanks, I'll take a look!", "Report sent");
            this.Close();
        }
    }
}
