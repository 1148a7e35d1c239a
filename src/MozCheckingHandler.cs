/*
 * Runs a whole check: splits the URLs into batches of ten, requests each batch in turn through
 * MozChecker, numbers the returned rows and adds them to ResultsGrid on the UI thread, updating
 * the error label and progress bar as it goes. It stops early when the token is cancelled or after
 * three failed batches in a row, and otherwise ends by logging completion.
 */
using System.Collections.Generic;

using System;
using System.Threading;

namespace Bulk_Moz_DA_Checker
{
    public class MozCheckingHandler
    {
        public void StartCheck(MainWindow _MainWindow, List<string> PropertiesToCheck, CancellationToken CancellationToken)
        {
            List<List<string>> batches = new List<List<string>>();
            for (int i = 0; i < PropertiesToCheck.Count; i = i + 10)
            {
                // The last batch takes what is left: 23 URLs give batches of 10, 10 and 3, and an
                // empty list goes straight to "Check complete".
                batches.Add(PropertiesToCheck.GetRange(i, Math.Min(10, PropertiesToCheck.Count - i)));
            }
            int ID = 1;
            int processingcounter = 0;
            int consecutiveErrors = 0;
            foreach (List<string> batch in batches)
            {
                // Counted before the request, so progress moves on for a failed batch too.
                processingcounter = processingcounter + batch.Count;
                try
                {
                    MozChecker MozChecker = new MozChecker();

                    MozStatsObjectBulk response = MozChecker.GetStatsForUrlsBatchRequest(batch, CancellationToken);
                    if (CancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    else if (response.error == true)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            _MainWindow.ErrorsThisRun++;
                            _MainWindow.ErrosThisRunLabel.Content = "Errors this run: " + _MainWindow.ErrorsThisRun;
                        });

                        consecutiveErrors++;

                        if (consecutiveErrors >= 3)
                        {
                            Logger.AddToActivityLog("We've encoutered 3 or more consecutive errors so stopped checking.");
                            // Resets the bar to 0, then switches the logger off so no later
                            // message replaces this one.
                            GUIManager.UpdateProggressBar(_MainWindow, 0, 100);
                            Logger.LoggerOn = false;
                            return;
                        }
                    }
                    else
                    {
                        consecutiveErrors = 0; //reset as a request has been successful
                        foreach (MozStats MozStatsForProperty in response.MozStatList)
                        {
                            // IDs continue across batches and skip failed ones; if batch two
                            // fails, batches one and three are numbered 1 to 20.
                            MozStatsForProperty.ID = ID;
                            ID++;
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                _MainWindow.ResultsGrid.Items.Add(MozStatsForProperty);
                            });
                        }
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            _MainWindow.ResultsGrid.Items.Refresh();
                        });
                    }
                }
                catch
                {

                }
                GUIManager.UpdateProggressBar(_MainWindow, processingcounter, PropertiesToCheck.Count);
            }

            Logger.AddToActivityLog("Check complete");
        }

    }
}
