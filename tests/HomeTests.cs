/*
 * End-to-end UI tests of the signed-in home. They cover keeping the session across restarts, the
 * consumption summary and its balance, and adding, choosing and removing supplies in the account's
 * list. Each test opens its own AppHarness in a using block and may first edit the harness's
 * store. It then logs in and drives the app through Device clicks, typing and restarts, reading
 * views by their id names. Every step that moves between screens is followed by Device.WaitIdle
 * before any view is read. Expected amounts come from the store itself, as Balance shows, and the
 * store is read again afterwards to check what the app changed.
 */
using System.Globalization;
using System.Linq;
using Android.Host;
using Common.functions;
using Data.models.Session;
using Xunit;

namespace Tests
{
    public class HomeTests
    {
        /// <summary>
        /// The supply number as the store's account list keeps it, without the dash and final
        /// digit. The form is typed with 3004321-9 and the list shows "Nº de cliente 3004321-9",
        /// but the store holds only 3004321.
        /// </summary>
        const string AddedSupply = "3004321";

        /// <summary>
        /// Clicking the summary's supply card opens the supply list, so callers must be logged in
        /// and on the home summary.
        /// </summary>
        static void OpenSupplyList()
        {
            Device.Click("supplyInfoCardView");
            Device.WaitIdle();
        }

        /// <summary>
        /// Fills both fields and submits in one go, so it serves for accepted and refused input
        /// alike. On success the app moves to AddSupplyListActivity; on refusal the tests read the
        /// error left on the form or the dialog that opens.
        /// </summary>
        static void AddSupply(string clientNumber, string meterNumber)
        {
            Device.Type("clientNumberEditText", clientNumber);
            Device.Type("measurerEditText", meterNumber);
            Device.Click("addSupplyButton");
            Device.WaitIdle();
        }

        static string[] ListedSupplies()
        {
            // Texts of every row view with that id in the current activity, in screen order, so
            // tests can compare the list's order exactly. An empty array means no rows were found.
            return Device.GetScreen().Activity.Views.Where(v => v.IdName == "supply_item_client_number").Select(v => v.Text).ToArray();
        }

        /// <summary>The balance of a supply as the debt panel writes it, from the store's open debts.</summary>
        static string Balance(AppHarness app, string supply)
        {
            // Sums MontoAbierto over the supply's open debts as long, so large sums cannot
            // overflow an int. A supply with no debts gives 0, and long.Parse throws if any amount
            // is not plain integer text.
            long total = app.Store.Supply(supply).CuentasContrato.Sum(d => long.Parse(d["MontoAbierto"].ToString()));
            // Formats the amount as the screen does. The invariant "#,0" groups with commas, which
            // then become dots: debts of 100000 and 10780 give 110780, then "110,780", then
            // "$110.780".
            return "$" + total.ToString("#,0", CultureInfo.InvariantCulture).Replace(',', '.');
        }

        [Fact]
        public void AfterARestartThePrivateHomeOpensWithoutALogInAndEachTabShowsItsScreen()
        {
            using (new AppHarness())
            {
                // Logging in first stores a session, and the restart must then resume it without
                // showing the login.
                AppHarness.LogIn();
                Device.Restart();
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
                foreach (var (tab, title) in new[]
                {
                    ("navigation_menu_payment", "Pagos"), ("navigation_menu_emergency", "Emergencias"),
                    ("navigation_menu_contact", "Contacto"), ("navigation_menu_profile", "Mi Evvanix")
                })
                {
                    Device.Click(tab);
                    Device.WaitIdle();
                    Assert.Equal(title, Device.GetView("title").Text);
                }

                Device.Click("navigation_menu_consumption");
                Device.WaitIdle();
                Assert.Equal("Resumen", Device.GetView("resumeTitleTextView").Text);
            }
        }

        [Fact]
        public void TheSessionCheckWaitsForTheNetworkAndClosesASessionWhoseTokenIsRefused()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                // The network goes off before the restart, so the session check cannot reach the
                // backend and has to stay on its no-connection view.
                Device.Network = false;
                Device.Restart();
                Device.WaitIdle();
                Assert.Equal("ValidateSessionActivity", Device.CurrentActivity);
                Assert.True(Device.GetView("notConnectionLinearLayout").Shown);

                // The network must be back before the retry click, or the check would fail again
                // and stay on ValidateSessionActivity.
                Device.Network = true;
                Device.Click("notConnectionRetryButton");
                Device.WaitIdle();
                Assert.Equal("HomeActivity", Device.CurrentActivity);

                // A refresh token the backend no longer knows, as after it ran out.
                Device.OnUiThread(() => DataManager.RealmInstance.Write(() =>
                    DataManager.RealmInstance.All<UserSession>().First().Password = "rt-expired"));
                Device.Restart();
                Device.WaitIdle();
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);
                // A refused token must both send the app to the public home and delete the stored
                // session, so no later start can reuse it.
                Assert.Empty(Device.OnUiThread(() => DataManager.RealmInstance.All<UserSession>().ToList()));
            }
        }

        [Fact]
        public void TheSummaryShowsTheFirstSupplyWithTheBalanceOfTheStoreAndTheQuickOptions()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();

                // The screen shows the stored number with a dash and a digit appended, so 3001234
                // becomes 3001234-2.
                Assert.Equal("Nº de cliente 3001234-2", Device.GetView("supplyClientNumberTextView").Text);
                Assert.Equal("Cl 45 # 12-30 Ap 301, 11001", Device.GetView("supplyUserAddressTextView").Text);
                // The balance is the newest invoice's value: the amount of the period.
                Assert.Equal("Deuda", Device.GetView("lblHomeConsumptionBalance").Text);
                Assert.Equal(Balance(app, "3001234"), Device.GetView("lblHomeConsumptionAumount").Text);
                // The expected due date is five days after today in dd/MM. StartsWith lets the
                // label carry more text after the date.
                var due = System.DateTime.Today.AddDays(5).ToString("dd/MM");
                Assert.StartsWith("Vence el 1era " + due, Device.GetView("lblHomeConsumptionDateExpiration").Text);
                Assert.True(Device.GetView("btnHomeConsumptionBtnPay").Shown);
                // The chart's last bar is the newest consumption; the badge tells of unread notifications.
                Assert.Equal(app.Store.Supply("3001234").ListaConsumos[0]["ConsumoEnergia"] + " kwh", Device.GetView("lblConsumptionKwhFifth").Text);
                Assert.True(Device.GetView("notificationBadgeView").Shown);
                var texts = Device.GetScreen().Activity.Views.Select(v => v.Text).ToList();
                // Assert.Subset takes the superset first: every quick-option label must be among
                // the screen's texts, and other texts may be there too.
                Assert.Subset(texts.ToHashSet(), new[] { "Facturas anteriores", "Pagos anteriores", "Falla en el hogar", "Ingresar lectura", "Calendario de facturación" }.ToHashSet());
            }
        }

        [Fact]
        public void WithEveryNotificationReadTheBadgeIsHidden()
        {
            using (var app = new AppHarness())
            {
                // Every notification is marked completed before logging in, so the summary's first
                // load already finds none unread.
                app.Store.Notifications.ForEach(n => n.Estado = "completed");
                AppHarness.LogIn();

                Assert.Equal("Resumen", Device.GetView("resumeTitleTextView").Text);
                // Find returning null means the badge view is not on the screen at all, which is
                // stronger than Shown being false.
                Assert.Null(Device.GetScreen().Find("notificationBadgeView"));
            }
        }

        [Fact]
        public void MyAccountsListsBothSuppliesAndTheOneChosenShowsItsOverdueBalance()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                OpenSupplyList();
                Assert.Equal(new[] { "Nº de cliente 3001234-2", "Nº de cliente 3005678-7" }, ListedSupplies());

                Device.Click("supply_item_button_select[1]");
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Nº de cliente 3005678-7", Device.GetView("supplyClientNumberTextView").Text);
                // An invoice past its due date is left: the balance is more than the last invoice.
                Assert.Equal("Saldo pendiente", Device.GetView("lblHomeConsumptionBalance").Text);
                Assert.Equal(Balance(app, "3005678"), Device.GetView("lblHomeConsumptionAumount").Text);
            }
        }

        [Fact]
        public void WithoutNetworkTheBalanceShowsItsRetryViewAndRetryLoadsIt()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                // The network goes off only after logging in, so the summary has loaded. Choosing
                // the second supply then cannot fetch its debts, and the debt panel shows its
                // retry view.
                Device.Network = false;
                OpenSupplyList();
                Device.Click("supply_item_button_select[1]");
                Device.WaitIdle();
                Assert.True(Device.GetView("llHomeConsumptionInfoRetryDebtSupply").Shown);

                Device.Network = true;
                Device.Click("btnHomeConsumptionBtnRetryDebts");
                Device.WaitIdle();
                Assert.Equal(Balance(app, "3005678"), Device.GetView("lblHomeConsumptionAumount").Text);
            }
        }

        [Fact]
        public void AddingASupplyOfTheStoreWithItsMeterListsItAndPutsItOnTheAccount()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                OpenSupplyList();
                // The list's own "Agregar cuenta" (the supplies fragment's) opens the add form too.
                Device.Click("addSupplyButton");
                Device.WaitIdle();
                Assert.Equal("AddSupplyActivity", Device.CurrentActivity);
                AddSupply("3004321-9", "88004433");

                Assert.Equal("AddSupplyListActivity", Device.CurrentActivity);
                Assert.Equal(3, ListedSupplies().Length);
                Assert.Contains("Nº de cliente 3004321-9", ListedSupplies());
                // The store's account gains the number without its dash and digit.
                Assert.Contains(AddedSupply, app.Store.Users[0].Supplies);
            }
        }

        [Fact]
        public void AnAccountWithNoSuppliesShowsTheNoSupplyViewWhoseButtonAddsOne()
        {
            using (var app = new AppHarness())
            {
                // Clearing the account's supplies before login makes the home open on its
                // no-supply view.
                app.Store.UserByLogin("ana.gomez@correo.test").Supplies.Clear();
                AppHarness.LogIn();

                Assert.True(Device.GetView("notSupplyLinearLayout").Shown);
                Device.Click("addSupplyButton");
                Device.WaitIdle();
                AddSupply("3004321-9", "88004433");
                Assert.Equal(new[] { "Nº de cliente 3004321-9" }, ListedSupplies());
            }
        }

        [Fact]
        public void AddSupplyRefusesAWrongCheckDigitAnUnknownNumberAWrongMeterAndASupplyAlreadyThere()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                OpenSupplyList();
                Device.Click("addAccountButton");
                Device.WaitIdle();

                // Typing alone, with no submit, already marks the number wrong and keeps the add
                // button off. The same number ending in 9 is accepted further down.
                Device.Type("clientNumberEditText", "3004321-8");
                Assert.Equal("Revisa el número de cliente, parece que no es correcto.", Device.GetView("clientNumberTextInputLayout").Error);
                Assert.False(Device.GetView("addSupplyButton").Enabled);

                // A right check digit, but no supply of the store has the number.
                AddSupply("3099999-9", "88004433");
                Assert.Equal("Revisa el número de cliente, parece que no es correcto.", Device.GetView("clientNumberTextInputLayout").Error);

                // This number is known to the store, but the meter is not 88004433, the one
                // accepted for it elsewhere, so the error lands on the meter field.
                AddSupply("3004321-9", "88001122");
                Assert.Equal("Revisa el número de medidor, no corresponde a la cuenta.", Device.GetView("measurerTextInputLayout").Error);

                // A supply already on the account is refused with a dialog whose message is its
                // first TextView. Single fails if more than one dialog is open.
                AddSupply("3001234-2", "88001122");
                Assert.Equal("Este suministro ya está asociado a tu cuenta.", Device.GetScreen().Dialogs.Single().Views.First(v => v.Type == "TextView").Text);
                Device.Click("cancelButton");
                Device.WaitIdle();

                // None of the refused attempts may change the account's supplies in the store.
                Assert.Equal(new[] { "3001234", "3005678" }, app.Store.Users[0].Supplies);

                Device.Click("measurerHelpImageView");
                Device.WaitIdle();
                Assert.Equal("MeasurerHelpActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void RemovingTheAddedSupplyTakesItOffTheListAndTheAccount()
        {
            using (var app = new AppHarness())
            {
                // Adding the supply before login makes the list open with three rows, with the
                // added supply third at index 2.
                app.Store.Users[0].Supplies.Add(AddedSupply);
                AppHarness.LogIn();

                OpenSupplyList();
                // This switches the list into delete mode. A row's select button then marks the
                // supply that borrarButton removes.
                Device.Click("deleteAccountButton");
                Device.WaitIdle();

                Device.Click("supply_item_button_select[2]");
                Device.WaitIdle();
                Device.Click("borrarButton");
                Device.WaitIdle();

                Assert.Equal("Eliminamos la cuenta.", Device.Toasts.Last());
                Assert.Equal(new[] { "Nº de cliente 3001234-2", "Nº de cliente 3005678-7" }, ListedSupplies());
                Assert.DoesNotContain(AddedSupply, app.Store.Users[0].Supplies);
            }
        }

        [Fact]
        public void RemovingThePrincipalSupplyMakesTheFirstRemainingOneThePrincipal()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                OpenSupplyList();
                Device.Click("deleteAccountButton");
                Device.WaitIdle();
                Device.Click("supply_item_button_select[0]");
                Device.WaitIdle();
                Device.Click("borrarButton");
                Device.WaitIdle();
                // Two back steps return from the list to HomeActivity, which must then show the
                // remaining supply as principal.
                Device.Click("backLinearLayout");
                Device.WaitIdle();
                Device.Click("backLinearLayout");
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Nº de cliente 3005678-7", Device.GetView("supplyClientNumberTextView").Text);
                Assert.Equal(new[] { "3005678" }, app.Store.Users[0].Supplies);
            }
        }
    }
}
