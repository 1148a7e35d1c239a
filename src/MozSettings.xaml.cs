/*
 * Lets the user view and change the Moz access ID, secret key and pause kept in user settings. The
 * constructor fills the boxes from settings and shows the window modally over the main window.
 * Save checks each value in turn and keeps the window open on a bad ID or key, so it can be
 * corrected.
 */
using System;  
using System.Collections.Generic;  
using System.Windows;  
  
namespace Bulk_Moz_DA_Checker  
{  
    public partial class MozSettings  
    {  
  
        /// <summary>  
        /// Reference to the main window so we can manipulate its GUI  
        /// </summary>  
        public MainWindow _mainWindow;  
  
        public MozSettings(MainWindow mainWindow)  
        {  
            InitializeComponent();  
            _mainWindow = mainWindow;  
  
            MozAccessIDTextBox.Text = Properties.Settings.Default.MozAccessID;  
            MozSecretKeyTextbox.Text = Properties.Settings.Default.MozSecretKey;  
            MozPauseTextbox.Text = Properties.Settings.Default.mozPause.ToString();  
  
            Owner = Window.GetWindow(mainWindow);  
            WindowStartupLocation = WindowStartupLocation.CenterOwner;  
            // ShowDialog blocks, so new MozSettings(this) in the main window returns only after
            // this window closes.
            ShowDialog();  
        }  
  
        private void SaveButton_Click(object sender, RoutedEventArgs e)  
        {  
            // Save the API stuff  
            List<String> Errors = new List<string>();  
  
            // Try to save the Moz pause  
            try  
            {  
                // A non-number leaves the stored pause unchanged and only shows an error, then
                // saving goes on. The parsed pause reaches disk only through the Save calls below,
                // so it persists only if the access ID passes.
                Properties.Settings.Default.mozPause = int.Parse(MozPauseTextbox.Text);  
            }  
            catch (Exception)  
            {  
                new ShowErrors(new List<string>() { "Moz pause must be valid number" });  
            }  
  
            // Try to save the Moz access ID  
            try  
            {  
                // Ten or fewer characters counts as invalid. For example, "abc" jumps to the
                // catch, shows the message and returns before the key is checked.
                if (MozAccessIDTextBox.Text.Length <= 10)  
                {  
                    throw new Exception();  
                }  
                Properties.Settings.Default.MozAccessID = MozAccessIDTextBox.Text;  
                Properties.Settings.Default.Save();  
            }  
            catch (Exception)  
            {  
                Errors.Add("Please enter a valid Moz access ID");  
                new ShowErrors(Errors);  
                return;  
            }  
  
            // Try to save the Moz secret key  
            try  
            {  
                // The access ID is already saved by now, so a rejected key still leaves the new ID
                // in place.
                if (MozSecretKeyTextbox.Text.Length <= 10)  
                {  
                    throw new Exception();  
                }  
                Properties.Settings.Default.MozSecretKey = MozSecretKeyTextbox.Text;  
                Properties.Settings.Default.Save();  
            }  
            catch (Exception)  
            {  
                Errors.Add("Please enter a valid Moz secret key");  
                new ShowErrors(Errors);  
                return;  
            }  
  
            this.Close();  
        }  
  
        private void CancelButton_Click(object sender, RoutedEventArgs e)  
        {  
            this.Close();  
        }  
    }  
}  
