/*
 * Builds CSV text from the results grid rows and writes it to a file the user picks; any exception
 * along the way, including a grid item that is not a MozStats, shows one generic error window
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;

namespace Bulk_Moz_DA_Checker
{
    public static class ExportAsCSV
    {
        public static void ExportResultsAsCSV(MainWindow MainWindow)
        {
            try
            {
                if (MainWindow.ResultsGrid.Items.Count == 0)
                {
                    new ShowErrors(new List<string>() { "There are no results to export" });
                    return;
                }

                // Every field, header included, is wrapped in double quotes and each row ends in
                // CRLF, so two results give three lines of text.
                string results = "\"ID\",\"Domain\",\"DA\",\"PA\"" + "\r\n";

                // Numbering restarts at 1 for each export, in grid order, instead of using the
                // stored MozStats.ID.
                int ID = 0;
                foreach (MozStats row in MainWindow.ResultsGrid.Items)
                {
                    ID++;
                    results += "\"" + ID + "\",";
                    results += "\"" + row.URL + "\",";
                    results += "\"" + row.DA + "\",";
                    results += "\"" + row.PA + "\"";
                    results += "\r\n";
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.FileName = "Results";
                saveFileDialog.DefaultExt = ".csv";
                saveFileDialog.Filter = "Comma Separated Values (.csv)|*.csv";
                // Cancelling the dialog writes nothing.
                if (saveFileDialog.ShowDialog() == true)
                {
                    File.WriteAllText(saveFileDialog.FileName, results);
                }
            }
            catch (Exception)
            {
                new ShowErrors(new List<string>() { "Problem exporting results" });
            }
        }
    }
}
