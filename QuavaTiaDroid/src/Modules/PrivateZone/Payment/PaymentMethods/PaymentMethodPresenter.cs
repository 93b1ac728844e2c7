/*
 * Builds a payment-cart request from the debts the user ticked, sends it through the
 * payment-method facade and hands the returned methods to the view. GetPaymentMethod also fills
 * the supply header from the first stored SupplyPrincipal and stores a fresh random cart id in
 * idCart. PrepareTotalAmountForPaymentMethods later passes that id along with the chosen method,
 * so a load must run first. OnDestroy clears the view, so a response awaited past that point
 * changes nothing on screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Request.Payment_method.Retrieve;
using Data.models.Response.Payment_method.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentMethods
{
    /// <summary>
    /// Builds a payment cart from the ticked debts of the principal supply and asks the gateway
    /// for the payment methods. Each call makes a new cart id.
    /// </summary>
    public class PaymentMethodPresenter : BasePresenter
    {
        private IPaymentMethod view;
        /// <summary>
        /// Set only by GetPaymentMethod before the request goes out, so it is null until the first
        /// load and replaced on every reload, even one whose request fails.
        /// </summary>
        private string idCart;

        public PaymentMethodPresenter(IPaymentMethod paymentMethodView)
        {
            view = paymentMethodView;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it; exceptions inside the try are
        /// caught and shown as an error rather than lost.
        /// </summary>
        public async void GetPaymentMethod(List<Deuda> totalDebts)
        {
            view?.ShowLoadingDialog();

            try
            {
                SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
                string supplyNumber = supply?.CodigoSuministro;
                view?.SetSupplyContent(SetSupplyClientNumber(supplyNumber), SetSupplyAddress(supply?.Direccion, supply?.CodigoMunicipio));

                idCart = CreateCartId("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 16);
                List<Item> items = new List<Item>();
                // Each amount goes through Convert.ToInt32 before it is summed, and the sum is
                // sent as the TotalCart text.
                int totalDebt = 0;

                // One cart item per debt, keyed by the debt's trx_id_rdd, as on the public payment.
                foreach (Deuda debt in totalDebts ?? new List<Deuda>())
                {
                    items.Add(new Item
                    {
                        Company_id_billing = "3",
                        Description1 = supplyNumber,
                        Description2 = debt.nombre_cliente,
                        Description3 = debt.direccion,
                        Id = debt.trx_id_rdd.ToString(),
                        Quantity = "1",
                        SinglePrice = debt.monto_deuda,
                        TotalPrice = debt.monto_deuda
                    });
                    totalDebt += Convert.ToInt32(debt.monto_deuda);
                }

                var body = new GetPaymentMethodsResquest
                {
                    paymentCart = new PaymentCart
                    {
                        Channel = "OHCO",
                        Company_id_collector = "3",
                        Url_response = "utility.example",
                        cart = new Data.models.Request.Payment_method.Retrieve.Cart
                        {
                            Idcart = idCart,
                            PaymentMethod = "DP",
                            TotalCart = totalDebt.ToString()
                        },
                        Item = items
                    }
                };

                ServiceResponse serviceResponse = await BusinessBase<PaymentMethodBusinessFacade>.Instance.PaymentMethod(body);
                // When the SSL exception manager reports the response as handled, this method only
                // hides the dialog and stops, without showing an error.
                if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse))
                {
                    view?.HideLoadingDialog();
                    return;
                }

                // A failed call, a body of another type or null Urls all give null here and fall
                // to the error branch.
                var urlList = serviceResponse.Success ? (serviceResponse.ResponseBody as GetPaymentMethodsResponse)?.Urls : null;
                // A success with no methods is handled as a failure, since there is nothing to pick.
                if (urlList != null && urlList.Count() > 0)
                {
                    view?.SetPaymentMethodSuccess(urlList.ToList(), items.Count);
                }
                else
                {
                    view?.ShowPaymentMethodError();
                }
            }
            catch (Exception)
            {
                view?.ShowPaymentMethodError();
            }
            view?.HideLoadingDialog();
        }

        /// <summary>
        /// Passes the chosen method with the cart id of the last load.
        /// </summary>
        public void PrepareTotalAmountForPaymentMethods(Url url)
        {
            // If no load has run yet, idCart is still null here.
            view?.UpdateSelectedPaymentMethod(url, idCart);
        }

        /// <summary>
        /// Rejection sampling, so every symbol of the alphabet is equally likely.
        /// </summary>
        private static string CreateCartId(string alphabet, int length)
        {
            var result = new char[length];
            var buffer = new byte[1];
            // For the 62-symbol alphabet, 256 % 62 = 8, so limit = 248 = 4 × 62. Bytes 248 to 255
            // are drawn again, and each kept byte maps by % 62 onto a symbol that exactly four
            // byte values share. For example, 130 gives alphabet[6] and 250 is rejected.
            int limit = 256 - (256 % alphabet.Length);

            using (var rng = RandomNumberGenerator.Create())
            {
                int i = 0;
                // The loop ends only when length symbols are kept; rejected bytes just add draws,
                // about 1 in 32 here.
                while (i < length)
                {
                    rng.GetBytes(buffer);
                    if (buffer[0] < limit)
                    {
                        result[i++] = alphabet[buffer[0] % alphabet.Length];
                    }
                }
            }

            return new string(result);
        }

        private string SetSupplyAddress(string address, string municipality)
        {
            string addressFormated = string.Empty;

            if (!string.IsNullOrEmpty(address))
            {
                // A null municipality leaves the text ending in ", " because concatenation treats
                // null as empty, while an empty address gives an empty result even when a
                // municipality is set.
                string addressString = address.Replace(".", "").Trim() + ", " + municipality;
                // Lowering first lets ToTitleCase recase words it would leave as all-caps, so "AV.
                // SOL 12" becomes "Av Sol 12".
                addressFormated = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(addressString.ToLower());
            }
            return addressFormated;
        }

        private string SetSupplyClientNumber(string supplyNumber)
        {
            string supplyClientNumber = string.Empty;

            if (!string.IsNullOrEmpty(supplyNumber))
            {
                supplyClientNumber = "Nº de cliente " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            }
            return supplyClientNumber;
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
