/*
 * Intro window whose button closes it, and closing it in any way shows the application's main
 * window.
 */
using System.Windows;
using System;

namespace Bulk_Moz_DA_Checker
{
    public partial class IntroWindow : Window
    {
        public IntroWindow()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            System.Windows.Application.Current.MainWindow.Show();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
