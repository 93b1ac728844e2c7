/*
 * UI tests for the invoice, payment-history, consumption, billing-calendar and digital-invoice
 * screens reached from the home summary. Each test opens an AppHarness and takes the records it
 * expects from the store, mostly before logging in. It then drives the app with Device and
 * compares the views with values rebuilt from those records. The helpers at the end turn the
 * store's yyyy-MM-dd text into DateTime and its integer amounts into the dot-grouped form the
 * screens use, so expected rows match character for character. ChooseSupply switches the summary
 * to another listed supply by its place in the list.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Android.Host;
using Xunit;

namespace Tests
{
    public class InvoiceTests
    {
        [Fact]
        public void SeeInvoiceOpensThePrincipalSupplysLastInvoiceAsPdfAndLogsTheCase()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();

                Device.Click("btnHomeConsumptionSeeInvoice");
                Device.WaitIdle();

                Assert.Contains("act=android.intent.action.VIEW", Device.ExternalIntents.Last());
                // The intent's string form ends in the file path and a closing brace. The file is
                // named after the supply and the invoice number.
                Assert.EndsWith("/files/factura-3001234-610006.pdf }", Device.ExternalIntents.Last());
                // Latin1 maps each byte to one character, so the PDF's bytes come through
                // unchanged and the plain-text checks below still match.
                var pdf = File.ReadAllText(Device.OpenedFiles.Single(), System.Text.Encoding.Latin1);
                Assert.StartsWith("%PDF-1.4", pdf);
                // PDF text strings are written between parentheses, so each check includes them to
                // match a whole string on the page.
                Assert.Contains("(Factura de energia N. 610006)", pdf);
                Assert.Contains("(Total a pagar: $ 110780)", pdf);
                // Opening the invoice must also log a case, and the last case in the store is
                // taken as that one.
                var logged = app.Store.Cases.Last();
                Assert.Equal(("3001234", "Visualización Digital PDF: 3001234", "MOT006", "SUBMOT_327"),
                    (logged.NumeroSuministro, logged.Notas, logged.TipoSolicitud, logged.SolicitudSubTipo));
            }
        }

        [Fact]
        public void PastInvoicesListTheSupplysInvoicesByYearNewestFirstAndOneDownloads()
        {
            using (var app = new AppHarness())
            {
                var invoices = app.Store.Supply("3001234").ListaFacturas;
                AppHarness.LogIn();

                Device.Click("option_receipts_CardView");
                Device.WaitIdle();

                Assert.Equal("HistoricalInvoicesActivity", Device.CurrentActivity);
                // Tab 0 is last year and tab 1 is this year, the order the tab layout must list
                // them in. The current year starts selected.
                var years = new[] { DateTime.Now.Year - 1, DateTime.Now.Year };
                Assert.Equal(years.Select(y => y.ToString()), Device.GetView("tl_information_history").Items);
                Assert.Equal(years[1].ToString(), Device.GetView("tl_information_history").Selected);
                for (int tab = 0; tab < 2; tab++)
                {
                    Device.Pick("tl_information_history", tab);
                    Device.WaitIdle();
                    // For the picked year, rows are ordered newest first by issue date. Each row
                    // is the issue date in dd/MM, the dotted total and the due date in dd/MM,
                    // joined by " / ".
                    var expected = invoices.Where(f => Date(f, "FechaExpedicion").Year == years[tab])
                        .OrderByDescending(f => Date(f, "FechaExpedicion"))
                        .Select(f => Date(f, "FechaExpedicion").ToString("dd/MM") + " / $ " + Amount(f["TotalDocumento"]) + " / " + Date(f, "FechaVencimiento").ToString("dd/MM"));
                    Assert.Equal(expected, Device.GetView("rv_historical_invoices_list").Items);
                }

                var newest = invoices.OrderByDescending(f => Date(f, "FechaExpedicion")).First();
                // Picks the tab of the newest invoice's year. IndexOf gives -1 if that year is
                // neither of the two.
                Device.Pick("tl_information_history", Array.IndexOf(years, Date(newest, "FechaExpedicion").Year));
                Device.WaitIdle();
                Device.Click("button_invoices");
                Device.WaitIdle();

                // The download from that tab must open the PDF of the newest invoice, recognised
                // by its number.
                Assert.Contains("(Factura de energia N. " + newest["NumeroFactura"] + ")", File.ReadAllText(Device.OpenedFiles.Last()));
            }
        }

        [Fact]
        public void PastPaymentsListTheSupplysPaymentsAndARowOpensItsDetail()
        {
            using (var app = new AppHarness())
            {
                // Payments are ordered newest first, so payments[0] is the newest and also the
                // first row of its year.
                var payments = app.Store.Supply("3001234").ListaPagos.OrderByDescending(p => Date(p, "FechaPago")).ToList();
                var newest = payments[0];
                AppHarness.LogIn();

                Device.Click("option_payment_Cardview");
                Device.WaitIdle();
                Assert.Equal(DateTime.Now.Year.ToString(), Device.GetView("tabsHistoricalPayment").Selected);
                // Picks the tab by the label of the newest payment's year, which may differ from
                // the current year the screen opens on.
                Device.Pick("tabsHistoricalPayment", Date(newest, "FechaPago").Year.ToString());
                Device.WaitIdle();

                var expected = payments.Where(p => Date(p, "FechaPago").Year == Date(newest, "FechaPago").Year)
                    .Select(p => Date(p, "FechaPago").ToString("dd/MM") + " / $" + Amount(p["Monto"]) + " / Detalle del pago");
                Assert.Equal(expected, Device.GetView("historicalPaymentRecyclerView").Items);

                // Clicks the first row's detail button, which the ordering above makes the newest
                // payment.
                Device.Click("item_historical_button_detail");
                Device.WaitIdle();

                Assert.Equal("DetailHistoricalPaymentActivity", Device.CurrentActivity);
                Assert.Equal("Factura", Device.GetView("tv_type_document").Text);
                Assert.Equal("$" + Amount(newest["Monto"]), Device.GetView("tv_amount").Text);
                Assert.Equal(Date(newest, "FechaPago").ToString("dd/MM/yyyy"), Device.GetView("tv_date").Text);
                Assert.Equal("Banco de Bogotá", Device.GetView("tv_pay_place").Text);
            }
        }

        [Fact]
        public void SeeMoreListsTheSupplysMonthlyConsumptionsOfTheYear()
        {
            using (var app = new AppHarness())
            {
                var consumptions = app.Store.Supply("3001234").ListaConsumos;
                AppHarness.LogIn();
                // A classic meter: the summary has no smart-meter history option.
                Assert.False(Device.GetScreen(true).Find("optionHistoricalConsumptionCardView").Shown);

                Device.Click("btnHomeConsumptionSeeMore");
                Device.WaitIdle();

                Assert.Equal("HistoricalConsumptionsActivity", Device.CurrentActivity);
                // Keeps only this year's consumptions, newest first. Each row is the invoice, the
                // dotted monthly reading and the energy followed by " kWh".
                var expected = consumptions.Where(c => Date(c, "Dia").Year == DateTime.Now.Year)
                    .OrderByDescending(c => Date(c, "Dia"))
                    .Select(c => c["Factura"] + " / " + Amount(c["LecturaMes"]) + " / " + c["ConsumoEnergia"] + " kWh");
                // Each shown row has one leading field that the expected rows lack. It is dropped
                // and the rest are trimmed and rejoined, so "A / B / C / D" becomes "B / C / D".
                Assert.Equal(expected, Device.GetView("historicalconsumptionlistRecyclerView").Items.Select(i => string.Join(" / ", i.Split(" / ").Skip(1).Select(t => t.Trim()))));
            }
        }

        [Fact]
        public void ASmartMeterSupplyShowsItsReadingsByWeekDayAndTimeSlot()
        {
            using (var app = new AppHarness())
            {
                // Hourly readings of supply 3005678, keyed by day. ToDictionary throws if two
                // readings share a day, and each lookup below throws if a day is missing.
                var readings = app.Store.SmartMeterReadings.Where(r => r.CodigoSuministro == "3005678").ToDictionary(r => Day(r.Dia), r => r.Horas);
                AppHarness.LogIn();
                ChooseSupply(1);

                // The summary's chart: the last seven days.
                int week = Enumerable.Range(1, 7).Sum(d => readings[DateTime.Today.AddDays(-d)].Sum());
                Assert.Equal(Dotted(week), Device.GetView("smartmeter_total_consumption_value_textview").Text);

                Device.Click("optionHistoricalConsumptionCardView");
                Device.WaitIdle();
                Device.Click("moreImageView");
                Device.WaitIdle();

                // The detail opens on its selected tab, the week ending on the day of the newest monthly reading.
                var day = Day(app.Store.Supply("3005678").ListaConsumos.Max(c => c["Dia"].ToString()));
                var hours = readings[day];
                var es = CultureInfo.GetCultureInfo("es-CO");
                Assert.Equal("SmartMeterDetailActivity", Device.CurrentActivity);
                Assert.Equal("Semana", Device.GetView("smartmeter_period_type_tablayout").Selected);
                // Range(0, 7) counts the end day itself and the six days before it, unlike the
                // summary's sum above.
                int weekToDay = Enumerable.Range(0, 7).Sum(d => readings[day.AddDays(-d)].Sum());
                Assert.Equal(Dotted(weekToDay), Device.GetView("smartmeter_total_consumption_value_textview").Text);
                // The start shows only its day when it is in the end's month, and its day and
                // month name otherwise. A week ending on the 20th reads "del 14 al 20 de …", while
                // one ending on the 3rd starts in the month before and names both months.
                string start = day.AddDays(-6).ToString(day.AddDays(-6).Month == day.Month ? "dd" : "dd 'de' MMMM", es);
                Assert.Equal("Consumo total del " + start + " al " + day.ToString("dd 'de' MMMM", es), Device.GetView("smartmeter_total_consumption_text_textview").Text);

                Device.Pick("smartmeter_period_type_tablayout", 1);
                Device.WaitIdle();
                // Tab 1 shows the end day alone: its total and its smallest and largest hourly
                // readings.
                Assert.Equal(Dotted(hours.Sum()), Device.GetView("smartmeter_total_consumption_value_textview").Text);
                Assert.Equal("Mínimo: " + Dotted(hours.Min()) + " kWh", Device.GetView("smartmeter_detail_min_value_textview").Text);
                Assert.Equal("Máximo: " + Dotted(hours.Max()) + " kWh", Device.GetView("smartmeter_detail_max_value_textview").Text);

                Device.Pick("smartmeter_period_type_tablayout", 2);
                Device.WaitIdle();
                var bars = Device.GetScreen().Top.Views.Where(v => v.IdName == "graphicBarValueTextView").Select(v => v.Text);
                // Tab 2 groups the day's hourly entries into slots of six starting at 0, 6, 12 and
                // 18. There is one bar per slot, each showing the dotted sum of its six readings.
                Assert.Equal(new[] { 0, 6, 12, 18 }.Select(h => Dotted(hours.Skip(h).Take(6).Sum())), bars);
            }
        }

        [Fact]
        public void TheCalendarShowsTheChosenMonthsDatesAndSearchIsOffOnTheHint()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                Device.Click("option_invoices_calendar_CardView");
                Device.WaitIdle();

                // Consult stays off until a real month is chosen. Index 0 is the spinner's hint
                // and turns it off again.
                Assert.False(Device.GetView("consult_calendar").Enabled);
                Device.Pick("spinner_mounth", "Marzo");
                Assert.True(Device.GetView("consult_calendar").Enabled);
                Device.Pick("spinner_mounth", 0);
                Assert.False(Device.GetView("consult_calendar").Enabled);

                Device.Pick("spinner_mounth", "Marzo");
                Device.Click("consult_calendar");
                Device.WaitIdle();

                // Cycle 12 reads on the 3rd, delivers on the 8th, is due on the 18th and suspends on the 25th.
                int year = DateTime.Now.Year;
                Assert.Equal("SearchInvoicesCalendarActivity", Device.CurrentActivity);
                // The dates use the current year, so the chosen month is looked up in this year's
                // calendar.
                Assert.Equal("03/03/" + year, Device.GetView("readingDayTextView").Text);
                Assert.Equal("08/03/" + year, Device.GetView("deliveryDayTextView").Text);
                Assert.Equal("18/03/" + year, Device.GetView("punctualPaymentDateTextView").Text);
                Assert.Equal("25/03/" + year, Device.GetView("suspensionDateTextView").Text);
            }
        }

        [Fact]
        public void SubscribingToTheDigitalInvoiceSubscribesTheSupplyAndHidesTheOffer()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                Assert.True(Device.GetView("invoiceSuscribeCardView").Shown);

                Device.Click("invoiceSuscribeCardView");
                Device.WaitIdle();
                // Affiliation stays off until the terms box is ticked.
                Assert.False(Device.GetView("affiliateButton").Enabled);
                Device.Click("termsCheckBox");
                Device.Click("affiliateButton");
                Device.WaitIdle();

                Assert.Equal("¡Listo! Desde ahora recibirás tu factura en tu correo electrónico.", Device.GetView("successTextView").Text);
                // The store must hold exactly one subscription for the supply, active and
                // addressed to the account's login email.
                var subscription = app.Store.DigitalInvoices.Single(d => d.NumeroSuministro == "3001234");
                Assert.True(subscription.EstadoSuscripcion);
                Assert.Equal("ana.gomez@correo.test", subscription.EmailPrincipal);
                // Subscribing also logs a case whose notes carry the supply number.
                Assert.Equal("Afiliación factura virtual: 3001234", app.Store.Cases.Last().Notas);

                Device.Click("backToResumeBtn");
                Device.WaitIdle();
                Assert.Equal("HomeActivity", Device.CurrentActivity);
                // Back on the summary, the offer card is still present but no longer shown.
                Assert.False(Device.GetScreen(true).Find("invoiceSuscribeCardView").Shown);
            }
        }

        [Fact]
        public void ASubscribedSupplyChangesItsInvoiceEmailAndAMalformedOneIsRefused()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                ChooseSupply(1);
                // 3005678 is subscribed already: no offer on the summary.
                Assert.False(Device.GetScreen(true).Find("invoiceSuscribeCardView").Shown);

                Device.Click("navigation_menu_profile");
                Device.WaitIdle();
                Device.Click("virtualInvoiceRelativeLayout");
                Device.WaitIdle();
                Assert.Equal("ana.gomez@correo.test", Device.GetView("emailEditText").Text);

                Device.Type("emailEditText", "ana.gomez@correo");
                // An address without a domain ending keeps update off. The complete address typed
                // next is the one saved.
                Assert.False(Device.GetView("updateButton").Enabled);
                Device.Type("emailEditText", "ana.facturas@correo.test");
                Device.Click("updateButton");
                Device.WaitIdle();

                Assert.Equal("Actualizamos el correo donde recibes tu factura.", Device.GetView("successTextView").Text);
                Assert.Equal("ana.facturas@correo.test", app.Store.DigitalInvoices.Single(d => d.NumeroSuministro == "3005678").EmailPrincipal);
            }
        }

        [Fact]
        public void AMonthWithoutACalendarForTheSupplysCycleShowsTheInvalidDataMessage()
        {
            using (var app = new AppHarness())
            {
                // Single throws unless the store has exactly one billing cycle. Taking 3001234 out
                // of it leaves the principal supply with no calendar.
                app.Store.BillingCycles.Single().Suministros.Remove("3001234");
                AppHarness.LogIn();
                Device.Click("option_invoices_calendar_CardView");
                Device.WaitIdle();

                Device.Pick("spinner_mounth", "Marzo");
                Device.Click("consult_calendar");
                Device.WaitIdle();

                // The query stays on InvoicesCalendarActivity and shows the message instead of
                // opening the search result.
                Assert.Equal("InvoicesCalendarActivity", Device.CurrentActivity);
                Assert.Equal("Los datos ingresados no son correctos. Revísalos e inténtalo de nuevo.",
                    Device.GetScreen().Find("lblMessageActionDismiss").Text);
            }
        }

        // Picks the supply at the position in "Mis cuentas" and waits for its summary.
        static void ChooseSupply(int position)
        {
            Device.Click("supplyInfoCardView");
            Device.WaitIdle();
            // Rows are addressed by their zero-based place in the list.
            Device.Click("supply_item_button_select[" + position + "]");
            Device.WaitIdle();
        }

        static DateTime Date(JsonObject record, string field) => Day(record[field].ToString());

        /// <summary>
        /// ParseExact with the invariant culture accepts only this exact form and throws
        /// FormatException on anything else.
        /// </summary>
        static DateTime Day(string text) => DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>
        /// Amounts must be integer text that fits an int, or int.Parse throws.
        /// </summary>
        static string Amount(JsonNode value) => Dotted(int.Parse(value.ToString()));

        /// <summary>
        /// Groups with commas, then swaps them for dots: 1234567 gives "1,234,567" and then
        /// "1.234.567". Values under 1000 stay unchanged.
        /// </summary>
        static string Dotted(int value) => value.ToString("#,0", CultureInfo.InvariantCulture).Replace(",", ".");
    }
}
