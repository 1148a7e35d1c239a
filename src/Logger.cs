/*
 * Shows the latest message on the main window's current-activity label, dropping messages while
 * LoggerOn is false.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows.Controls;

namespace Bulk_Moz_DA_Checker
{
    public static class Logger
    {
        public static void AddToActivityLog(string MessageToAddToLog)
        {
            if (Logger.LoggerOn == false)
            {
                return;
            }
            // BeginInvoke queues the label change without waiting, so a worker thread is not held
            // up by the UI.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ((MainWindow)System.Windows.Application.Current.MainWindow).CurrentActionLabel.Content = "Current activity: " + MessageToAddToLog;
            }));
        }


        public static bool LoggerOn = true;
        public static DateTime LastUpdate = DateTime.UtcNow;
    }
}
