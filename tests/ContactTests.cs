/*
 * Tests of the contact tab, each on a fresh harness that logs in as the seeded user first.
 * OpenContactOption logs in, opens the contact tab and taps one of its options, and
 * OpenContactFormOfFirstSupply builds on it to reach the contact form of the first listed supply.
 * The tests cover the branch and payment map's filters, marker details and external links, the
 * contact form's filing and send guard, the appointment and chat links, and the other-ways-to-pay
 * screen. Screens are checked through Device and filed requests through the backend's Store.
 */
using System.Linq;
using Android.Host;
using Xunit;

namespace Tests
{
    public class ContactTests
    {
        /// <summary>
        /// This calls AppHarness.LogIn, which passes onboarding first, so it has to run on a fresh
        /// harness before anything else has been tapped.
        /// </summary>
        static void OpenContactOption(string option)
        {
            AppHarness.LogIn();
            Device.Click("navigation_menu_contact");
            Device.WaitIdle();
            Device.Click(option);
            Device.WaitIdle();
        }

        [Fact]
        public void BranchesMapShowsTheStorePointsOfTheChosenCityAndCategoryOpensOneInMapsAndFindsAnAddress()
        {
            using (var app = new AppHarness())
            {
                OpenContactOption("branchesAndPaymentLinearLayout");
                // With no city or category chosen yet, the map shows one marker for each payment
                // point the backend holds.
                Assert.Equal(app.Store.PaymentPoints.Count, Device.GetView("googleMapView").Items.Count);

                Device.Pick("cityMaterialSpinner", "Bogotá");
                Device.Pick("categoryMaterialSpinner", "Punto de pago");
                // Each marker item reads as its title followed by " @" and its position, so
                // splitting on " @" leaves only the title for the comparison.
                Assert.Equal(new[] { "Supermercado La 80", "Droguería Chapinero" },
                    Device.GetView("googleMapView").Items.Select(i => i.Split(" @")[0]));

                // Changing the city keeps the category filter, and Soacha has no "Punto de pago"
                // point, so the map is left with no markers.
                Device.Pick("cityMaterialSpinner", "Soacha");
                Assert.Empty(Device.GetView("googleMapView").Items);

                // The category is picked by position here, not by name, and the tapped point at
                // the Soacha office then fills the marker sheet with its title, address and hours.
                Device.Pick("categoryMaterialSpinner", 0);
                Device.TapMap(4.5794, -74.2168);
                Device.WaitIdle();
                Assert.Equal("Oficina Soacha", Device.GetView("markerTitleTextView").Text);
                Assert.Equal("Cra 7 # 13-50 Soacha", Device.GetView("markerAddressTextView").Text);
                Assert.Contains("Lunes a viernes 8:00 a 16:00", Device.GetView("markerDetailTextView").Text);

                Device.Click("googleMapLauncherButton");
                Device.WaitIdle();
                // The launcher sends an external geo intent whose query holds the tapped point's
                // coordinates, with its title URL-encoded: "Oficina Soacha" becomes
                // "Oficina%20Soacha".
                Assert.Contains("geo:0,0?q=4.5794,-74.2168(Oficina%20Soacha)", Device.ExternalIntents.Last());

                Device.Type("searchAutoCompleteTextView", "Calle 80");
                Device.WaitIdle();
                // Picking the first suggestion moves the map camera, and the map view's text
                // starts with the camera's coordinates.
                Device.Pick("searchAutoCompleteTextView", 0);
                Device.WaitIdle();
                Assert.StartsWith("camera 4.6935,-74.087 ", Device.GetView("googleMapView").Text);
            }
        }

        /// <summary>
        /// Reaches the form through the contact option and the select button of the first supply in
        /// the list, which is supply 3001234 in the filed case.
        /// </summary>
        static void OpenContactFormOfFirstSupply()
        {
            OpenContactOption("contactToEvvanixLinearLayout");
            Device.Click("supply_item_button_select");
            Device.WaitIdle();
        }

        [Fact]
        public void ContactFormFilesTheRequestAndShowsTheCaseNumberTheStoreHolds()
        {
            using (var app = new AppHarness())
            {
                OpenContactFormOfFirstSupply();
                Device.Pick("reasonTypeSpinner", "Queja");
                Device.Type("observationEditText", "La factura llegó con un valor muy alto");
                Device.Click("activityContactFormNotifCheck");
                Device.Click("nextButton");
                Device.WaitIdle();

                // The case is found by its note, so cases already in the store don't interfere;
                // Assert.Single fails if no case or more than one case matches.
                var filed = Assert.Single(app.Store.Cases, c => c.Notas == "La factura llegó con un valor muy alto");
                // The supply number, the notification flag (sent as the string "true" because the
                // check box was ticked) and the account id are compared together, the id against
                // the first user in the store.
                Assert.Equal(("3001234", "true", app.Store.Users[0].EvvanixId), (filed.NumeroSuministro, filed.NotificacionElectronica, filed.EvvanixId));
                // The first reason and sub-reason of the form, by their names in the catalogue; the app's channel.
                Assert.Equal(("Facturación - Valor facturado", "App"), (filed.Detalle, filed.Origen));
                Assert.Equal("ContactFormSummaryActivity", Device.CurrentActivity);
                // The summary screen's title must include the protocol number the store gave the
                // case.
                Assert.Contains(filed.NumeroProtocolo, Device.GetView("titleBodyResponseTextView").Text);
            }
        }

        [Fact]
        public void ContactFormIsNotSentWithoutATypeOrAnObservation()
        {
            using (var app = new AppHarness())
            {
                // The count is taken before the form is opened, so the last assert shows that
                // nothing was filed by any of the attempts.
                int cases = app.Store.Cases.Count;
                OpenContactFormOfFirstSupply();
                Device.Type("observationEditText", "Sin tipo de solicitud");
                // An observation alone is not enough, because a request type is also needed.
                Assert.False(Device.GetView("nextButton").Enabled);

                Device.Pick("reasonTypeSpinner", "Petición");
                Assert.True(Device.GetView("nextButton").Enabled);

                // Typing only spaces disables the button again, so blank text counts as no
                // observation.
                Device.Type("observationEditText", "   ");
                Assert.False(Device.GetView("nextButton").Enabled);
                Assert.Equal(cases, app.Store.Cases.Count);
            }
        }

        /// <summary>
        /// Each row gives the contact option, the button on the screen it opens, and that screen's
        /// activity.
        /// </summary>
        [Theory]
        [InlineData("scheduleAppointmentLinearLayout", "scheduleAppointmentButton", "ScheduleAppointmentActivity")]
        [InlineData("chatToAtentionLinearLayout", "chatToAttentionButton", "ChatToAttentionActivity")]
        public void AppointmentAndChatOpenTheirLink(string option, string button, string screen)
        {
            using (new AppHarness())
            {
                OpenContactOption(option);
                Assert.Equal(screen, Device.CurrentActivity);

                Device.Click(button);
                Device.WaitIdle();
                // Only the VIEW action and the https scheme are checked here, not the address of
                // the link.
                Assert.Contains("act=android.intent.action.VIEW dat=https://", Device.ExternalIntents.Last());
            }
        }

        [Fact]
        public void OtherWaysToPayListsTheWaysAndLeadsToThePaymentPoints()
        {
            using (new AppHarness())
            {
                OpenContactOption("anotherWayOfPayLinearLayout");
                Assert.Equal("AnotherWayOfPayActivity", Device.CurrentActivity);

                // The payment points button leads to the same branch and payment screen that the
                // map test opens from the contact tab.
                Device.Click("paymentPointsButton");
                Device.WaitIdle();
                Assert.Equal("BranchesPaymentsActivity", Device.CurrentActivity);
            }
        }
    }
}
