using System;
using System.Linq;
using Android.Host;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class InvoiceTests
    {
        readonly ITestOutputHelper output;
        public InvoiceTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Debug()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                Device.Click("option_payment_Cardview");
                Device.WaitIdle();
                var s = Common.functions.DataManager.RealmInstance.All<Data.models.Home.SupplyPrincipal>().First();
                foreach (var y in s.ListHistoricalPayments) output.WriteLine(y.Year + " " + y.ListPayments.Count + " " + string.Join(",", y.ListPayments.Select(p => p.FechaPago)));
                output.WriteLine(string.Join("\n", Device.Crashes));
                output.WriteLine(Device.GetScreen().ToString());
            }
        }
    }
}
