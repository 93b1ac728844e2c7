/*
 * Tests of the meter self-reading and of the emergency tab, each on a fresh harness after logging
 * in as the seeded user. PhotographTheDial walks from the summary tab through the first reading
 * steps and hands in the file that Photo writes. TypeTheReading then replaces the value read from
 * the photo by one typed on the keyboard. The tests read the screen through Text and Dialog, and
 * what reached the backend through its Store: reading tasks, failure tickets, cases and scheduled
 * outages.
 */
using System;
using System.IO;
using System.Linq;
using Android.Host;
using Xunit;
using static Tests.AppHarness;

namespace Tests
{
    /// <summary>The meter self-reading and the emergency tab: public-area emergency, street light, scheduled outages.</summary>
    public class EmergencyTests
    {
        static string Text(string view) => Device.GetView(view).Text;

        /// <summary>
        /// Gives the message of the most recent dialog, and Single requires that dialog to hold
        /// exactly one message view.
        /// </summary>
        static string Dialog() => Device.GetScreen().Dialogs.Last().Views.Single(v => v.IdName == "dialog_generic_textview_message").Text;

        static string Photo()
        {
            // The same temp path is reused each time, so every call overwrites the file left by
            // the call before and returns that path for Device.HandInPhoto.
            var photo = Path.Combine(Path.GetTempPath(), "meter-dial.png");
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
            return photo;
        }

        /// <summary>From the summary tab to step two of the self-reading, then a photo of the dial into the selection sheet.</summary>
        static void PhotographTheDial()
        {
            // Tap waits for the device to be idle, so each assert below sees the screen after it
            // has settled.
            Tap("option_resume_enter_reading_CardView");
            Assert.Equal("MeterReadingActivity", Device.CurrentActivity);
            Tap("meterReadingAcceptCheckBox");
            Tap("meterReadingStartButton");
            // The meter serial of the first supply is shown before the user confirms that the
            // meter is theirs.
            Assert.Equal("88001122", Text("meterSerialNumberTextView"));
            Tap("'Sí, es mi medidor'");
            Tap("takePhotoButton");
            Tap("takePhotoButton");
            // This answers the camera request with the file, and the wait lets the app process it
            // and open the selection sheet.
            Device.HandInPhoto(Photo());
            Device.WaitIdle();
        }

        static void TypeTheReading(string reading)
        {
            // This switches the sheet to keyboard entry, and the confirmed value takes the place
            // of the one read from the photo.
            Tap("keyBoardOptionButton");
            Device.Type("readingEditText", reading);
            Tap("confirmKeyboardButton");
        }

        [Fact]
        public void APhotoOfTheDialIsReadAndTheConfirmedReadingClosesTheTask()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                PhotographTheDial();

                // The value read from the photo is offered for the user to confirm before it is
                // used.
                Assert.Equal("Leímos 12140 en tu medidor. ¿Es correcto?", Text("rateTitleTextView"));
                Tap("'Sí, es correcta'");
                Assert.Equal("12140", Text("photoTextView"));
                Tap("'Enviar lectura'");

                Assert.Equal("¡Recibimos tu lectura!", Text("titleTextView[1]"));
                // The task is found by its id in the store, and its Execution holds the payload
                // the app sent.
                var task = app.Store.ReadingTasks.Single(t => t.taskId == "AL-3001234-01");
                var reading = task.Execution["taskExecutionUserDataPayload"]["valueMetering"][0];
                // The sent reading is compared as one tuple: value 12140, tag "AE", and the mode
                // saying it was read from a photo.
                Assert.Equal((12140.0, "AE", "Lectura desde foto"), ((double)reading["value"], reading["tag"].ToString(), reading["readingMode"].ToString()));
                // The photo must have been uploaded with the task as its single image.
                Assert.NotNull(task.Images.Single().File);

                Tap("resumeButton");
                // Once the reading is sent, opening it again from the summary leaves the app on
                // HomeActivity and shows a dialog saying no reading is due today.
                Tap("option_resume_enter_reading_CardView");
                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.StartsWith("Hoy no corresponde ingresar la lectura de tu medidor.", Dialog());
            }
        }

        [Fact]
        public void ATypedReadingOfZeroKeepsSendOffAndOneOutOfRangeShowsTheRangeScreen()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                PhotographTheDial();
                TypeTheReading("0");
                // A typed reading of 0 is rejected by keeping the send button disabled.
                Assert.False(Device.GetView("'Enviar lectura'").Enabled);

                // A second photo reopens the selection sheet, so a new value can be typed in place
                // of the 0.
                Tap("takePhotoButton");
                Tap("takePhotoButton");
                Device.HandInPhoto(Photo());
                Device.WaitIdle();
                TypeTheReading("99999");
                Tap("'Enviar lectura'");

                // 99999 is out of range, so the range screen with its retry button appears and no
                // Execution is stored on the task.
                Assert.True(Device.GetView("retryButton").Shown);
                Assert.Null(app.Store.ReadingTasks.Single().Execution);
                // Retry goes back to the first step, where the acceptance check box is shown
                // again.
                Tap("retryButton");
                Assert.True(Device.GetView("meterReadingAcceptCheckBox").Shown);
            }
        }

        [Fact]
        public void ALoneDotConfirmedAsTheTypedReadingKeepsTheSheetOpenAndSendsNothing()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                PhotographTheDial();
                // A lone dot is not a number; confirming it must leave the sheet open and send
                // nothing.
                TypeTheReading(".");

                // The app's exception handler keeps it running but files an escaped exception as a crash report.
                Assert.Empty(Device.CrashReports);
                Assert.Equal("MeterReadingActivity", Device.CurrentActivity);
                Assert.True(Device.GetView("readingEditText").Shown);
                Assert.Null(app.Store.ReadingTasks.Single().Execution);
            }
        }

        [Fact]
        public void AnSOSWithNoOpenTicketReportsTheFailureAndTheNextSOSShowsTheTicket()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                // With no open ticket, SOS opens the outage report form for the first supply.
                Tap("option_SOS_CardView");
                Assert.Equal("BlackoutReportActivity", Device.CurrentActivity);
                // The header joins the client number and the supply's address with " · ".
                Assert.Equal("Número de cliente 3001234 · CL 45 # 12-30 AP 301", Text("numberSupplyTextView"));

                // A reason is picked by position, and Next stays disabled while the observation
                // and photo are still missing.
                Device.Pick("reasonMaterialSpinner", 1);
                Assert.False(Device.GetView("nextButton").Enabled);
                Device.Type("observationEditText", "Sin luz en toda la casa");
                Tap("photoLinearLayout");
                Tap("btn_Camera");
                Device.HandInPhoto(Photo());
                Device.WaitIdle();
                Tap("nextButton");

                Assert.Equal("BlackoutSummaryActivity", Device.CurrentActivity);
                // Exactly one ticket exists for supply 3001234, and its number is the one the
                // summary shows.
                var ticket = app.Store.FailureTickets.Single(t => t.NumeroSuministro == "3001234");
                Assert.Equal("Número de caso: " + ticket.NumeroTicket, Text("numberCaseTextView"));
                // The subtype code and note come from the form, and the name and document number
                // come from the logged-in user.
                Assert.Equal(("SUBCO001", "Sin luz en toda la casa", "Ana", "1020304050"), (ticket.SolicitudSubTipo, ticket.Nota, ticket.Nombre, ticket.NumeroDocumento));
                // A non-empty attachment shows that the photo was uploaded with the ticket.
                Assert.NotEmpty(ticket.ArchivoAdjunto);

                Tap("resumeButton");
                Assert.Equal("HomeActivity", Device.CurrentActivity);
                // With a ticket now open, SOS opens the ticket screen showing its number, not the
                // report form.
                Tap("option_SOS_CardView");
                Assert.Equal("FailureAtHomeActivity", Device.CurrentActivity);
                Assert.Equal("Número de ticket: " + ticket.NumeroTicket, Text("lblSubtitleFailureAtHome"));
                // Going back twice, from the ticket screen and then from home, leaves no activity,
                // so home is at the bottom of the stack.
                Device.Back();
                Device.Back();
                Assert.Null(Device.CurrentActivity);
            }
        }

        [Fact]
        public void TheEmergencyTabsFailureListOpensTheChosenSupplysReport()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                Tap("navigation_menu_emergency");
                Tap("blackoutLinearLayout");
                // The indexed id picks one of several matching select buttons; here it is the one
                // for supply 3005678, as the report's header shows.
                Tap("supply_item_button_select[1]");

                Assert.Equal("BlackoutReportActivity", Device.CurrentActivity);
                Assert.Equal("Número de cliente 3005678 · KR 15 # 40-22", Text("numberSupplyTextView"));
            }
        }

        [Fact]
        public void APublicAreaEmergencyAtTheAddressFoundIsFiledAsACase()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                // The location is set before the tab opens, so the map starts at that point and
                // its header shows the address found there.
                Device.SetLocation(4.6330, -74.0680);
                Tap("navigation_menu_emergency");
                Tap("emergencyLinearLayout");
                Assert.Equal("Calle 45 12-30, Bogota D C", Text("emergencyMapHeaderAddressTextView"));

                Tap("findAddreassRelativeLayout");
                Device.Type("searchAddressTextInputEditText", "Calle 26 68");
                Tap("searchAddressButton");
                // Picking the first search result moves the map, so the header shows the address
                // that was found.
                Device.Pick("searchAddressRecyclerView", 0);
                Device.WaitIdle();
                Assert.Equal("Calle 26 68-35, Bogota D C", Text("emergencyMapHeaderAddressTextView"));
                Tap("emergencyMapConfirmAddressButton");

                Device.Type("observationEditText", "Poste inclinado sobre la calle");
                Device.Type("referenceEditText", "Frente al parque");
                // Report stays disabled until a reason is picked, even with the observation and
                // reference filled in.
                Assert.False(Device.GetView("reportButton").Enabled);
                Device.Pick("reasonMaterialSpinner", 2);
                Tap("reportButton");

                // The case is found by the start of its note, because the note opens with the
                // observation in parentheses.
                var filed = app.Store.Cases.Single(c => c.Notas.StartsWith("(Poste inclinado"));
                Assert.Equal("Número de solicitud: " + filed.NumeroProtocolo, Text("caseNumberTextView"));
                Assert.Equal(("MOTCO001", "SUBCO047"), (filed.TipoSolicitud, filed.SolicitudSubTipo));
                // The note joins its parts with " / ": the observation in parentheses, the channel
                // "App", an empty part, "Ref: " with the reference, and an empty "Obs: ".
                Assert.Equal("(Poste inclinado sobre la calle) / App /  / Ref: Frente al parque / Obs: ", filed.Notas);
            }
        }

        [Fact]
        public void APointWithNoAddressNearOrASearchWithNoMatchLeavesNothingToConfirm()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                // At this location no address is found nearby, so there is nothing to confirm
                // until a point with an address is tapped.
                Device.SetLocation(4.7000, -74.2000);
                Tap("navigation_menu_emergency");
                Tap("emergencyLinearLayout");
                Assert.False(Device.GetView("emergencyMapConfirmAddressButton").Enabled);

                Device.TapMap(4.6560, -74.0950);
                Device.WaitIdle();
                Assert.True(Device.GetView("emergencyMapConfirmAddressButton").Enabled);
                // Tapping a point with no address disables confirming again, so the button follows
                // the last tapped point.
                Device.TapMap(4.6600, -74.1000);
                Device.WaitIdle();
                Assert.False(Device.GetView("emergencyMapConfirmAddressButton").Enabled);

                Tap("findAddreassRelativeLayout");
                Device.Type("searchAddressTextInputEditText", "Avenida Inexistente 999");
                Tap("searchAddressButton");
                // A search with no match leaves the result list empty, so there is nothing to
                // pick.
                Assert.Empty(Device.GetView("searchAddressRecyclerView").Items);
            }
        }

        [Fact]
        public void TheStreetLightOptionExplainsTheChatAndItsButtonOpensIt()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                Tap("navigation_menu_emergency");
                Tap("streetLightingLinearLayout");

                Assert.Equal("StreetLightingMessageActivity", Device.CurrentActivity);
                Tap("btnContactUs");
                // The button sends an external VIEW intent for the chat's send link.
                Assert.Contains("act=android.intent.action.VIEW dat=https://api.whatsapp.com/send/", Device.ExternalIntents.Last());
            }
        }

        [Fact]
        public void TheScheduledOutagesAreMarkedAndATappedOneShowsItsAreaAndDates()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                Device.SetLocation(4.6330, -74.0680);
                Tap("navigation_menu_emergency");
                Tap("blackoutScheduleLinearLayout");

                // The header counts three scheduled outages, and the map shows one marker for
                // each.
                Assert.Equal("Cortes programados: 3", Text("blackoutScheduleHeaderTextView"));
                Assert.Equal(3, Device.GetView("googleMapView").Items.Count);

                Device.Type("searchAutoCompleteTextView", "Calle 80");
                Device.WaitIdle();
                Device.Pick("searchAutoCompleteTextView", 0);
                Device.WaitIdle();
                // The address search moves the camera the same way as on the branch map, and the
                // view's text starts with the new coordinates.
                Assert.StartsWith("camera 4.6935,-74.087", Text("googleMapView"));

                var chapinero = app.Store.ScheduledOutages.Single(o => o.Sector == "Chapinero");
                // Tapping the outage's own coordinates from the store selects its marker, and the
                // detail fields then fill in.
                Device.TapMap(chapinero.Latitud, chapinero.Longitud);
                Device.WaitIdle();
                Assert.Equal("Chapinero, Bogotá", Text("blackoutSchedulePlaceTextView"));
                Assert.Equal("Cl 57 a Cl 63 entre Cra 7 y Cra 13", Text("blackoutScheduleAddressTextView"));
                // The dates line puts the store's start and end dates around fixed hours: 08:00 at
                // the start and 14:00 at the end.
                Assert.Equal("Desde " + chapinero.FechaInicio + " 08:00 hasta " + chapinero.FechaFin + " 14:00", Text("blackoutScheduleDatesTextView"));
            }
        }
    }
}
