/*
 * Shared gate that spaces requests at least mozPause seconds apart; the first call passes at once,
 * and each later passing call also sleeps a random 0 to 999 ms.
 */
using System;
using System.Threading;

namespace Bulk_Moz_DA_Checker
{
    public static class MozConnectionManager
    {
        public static DateTime LastConnectionTime;

        public static bool CanWeSentRequestYet()
        {
            // Year 1 means the field still holds default(DateTime).
            if (LastConnectionTime.Year == 1)
            {
                LastConnectionTime = DateTime.UtcNow;
                return true;
            }

            if (LastConnectionTime.AddSeconds(Properties.Settings.Default.mozPause) > DateTime.UtcNow)
            {
                return false;
            }
            else
            {
                LastConnectionTime = DateTime.UtcNow;
                Random rnd = new Random();
                Thread.Sleep(rnd.Next(0, 1000));
                return true;
            }
        }
    }
}
