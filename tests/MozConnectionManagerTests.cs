/*
 * Checks MozConnectionManager's throttle. With no earlier connection the first call is allowed. A
 * second call within an 11-second mozPause is refused, which shows that the first call recorded
 * its time. Once the pause is zero, calls are allowed again.
 */
using System;
using Bulk_Moz_DA_Checker;
using Bulk_Moz_DA_Checker.Properties;
using Xunit;

// Settings.Default and MozConnectionManager.LastConnectionTime are static, shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bulk_Moz_DA_Checker.Tests
{
    public class MozConnectionManagerTests
    {
        [Fact]
        public void FirstRequestGoesAtOnceThenWaitsForMozPause()
        {
            MozConnectionManager.LastConnectionTime = default(DateTime);
            Settings.Default.mozPause = 11;

            Assert.True(MozConnectionManager.CanWeSentRequestYet());
            Assert.False(MozConnectionManager.CanWeSentRequestYet());

            Settings.Default.mozPause = 0;
            Assert.True(MozConnectionManager.CanWeSentRequestYet());
        }
    }
}
