/*
 * Modal window listing the given messages one per line; constructing it shows it and blocks until
 * it is closed.
 */
using MahApps.Metro.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Bulk_Moz_DA_Checker
{
    public partial class ShowErrors : MetroWindow
    {
        public ShowErrors(List<string> ErrorsToShow)
        {
            InitializeComponent();
            ErrorToShowLabel.Text = string.Join(System.Environment.NewLine, ErrorsToShow);
            // Centres on the main window when it can be found; if setting the owner throws, the
            // window still opens with default placement.
            try
            {
                this.Owner = Window.GetWindow(System.Windows.Application.Current.MainWindow);
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            catch { }
            ShowDialog();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
