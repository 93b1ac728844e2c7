/*
 * Builds the payment cart for the given debts, requests the available payment methods through
 * PaymentMethodBusinessFacade and reports the outcome to an IPaymentMethod view. GetPaymentMethod
 * generates a random cart id, keeps it in Idcart and turns each debt into one cart item, summing
 * the amounts into the cart total. After the call it formats the supply number and address for the
 * view, then shows either the method list or the error view and hides the loading dialog.
 * PrepareTotalAmountForPaymentMethods later pairs a tapped method with that same cart id.
 */
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Request.Payment_method.Retrieve;
using Data.models.Response.Payment_method.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentMethods
{
    public class PaymentMethodPresenter : BasePresenter
    {
        IPaymentMethod view;
        /// <summary>
        /// Set on each GetPaymentMethod call and read by PrepareTotalAmountForPaymentMethods; null
        /// until the first fetch.
        /// </summary>
        private string Idcart;

        public PaymentMethodPresenter(IPaymentMethod paymentMethodView)
        {
            view = paymentMethodView;
        }

        /// <summary>
        /// Declared async void, so callers do not wait for it. Every exception is caught below and
        /// reported through GetPaymentMethodError, and each path ends with HideLoadingDialog.
        /// </summary>
        public async void GetPaymentMethod(string supplyNumber, string supplyAddress, string supplyMunicipality, List<Deuda> totalDebts)
        {
            view?.ShowLoadingDialog();

            try
            {
                var randomString = CreateCartId("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 16);
                Idcart = randomString;
                List<Item> paymentGetway = new List<Item>();
                int totalDebt = 0;

                // A null debt list throws here and ends in the catch block, which shows the error
                // view.
                foreach (Deuda debts in totalDebts)
                {
                    var cart = new Item
                    {
                        Company_id_billing = "3",
                        Description1 = supplyNumber,
                        Description2 = debts.nombre_cliente,
                        Description3 = debts.direccion,
                        Id = debts.trx_id_rdd.ToString(),
                        Quantity = "1",
                        SinglePrice = debts.monto_deuda,
                        TotalPrice = debts.monto_deuda
                    };

                    paymentGetway.Add(cart);
                    // Any debt amount that Convert.ToInt32 cannot convert throws and also leads to
                    // the error view. For amounts 12000 and 8500 the total is 20500.
                    totalDebt += Convert.ToInt32(debts.monto_deuda);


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
                            Idcart = randomString,
                            PaymentMethod = "DP",
                            TotalCart = totalDebt.ToString()
                        },
                        Item = paymentGetway
                    }
                };

                ServiceResponse serviceResponse = await BusinessBase<PaymentMethodBusinessFacade>.Instance.PaymentMethod(body);
                // The supply card is filled whether or not the request succeeded.
                var supplyNumberText = SetSupplyClientNumber(supplyNumber);
                var supplyAddressText = SetSupplyAddress(supplyAddress, supplyMunicipality);

                view?.SetSupplyContent(supplyNumberText, supplyAddressText);

                if (serviceResponse.Success)
                {
                    var urlList = (serviceResponse.ResponseBody as GetPaymentMethodsResponse).Urls;
                    // An empty method list is treated the same as a failed request.
                    if (urlList.Count() > 0)
                    {
                        view?.GetPaymentMethodSuccess(urlList, totalDebts.Count());
                        view?.HideLoadingDialog();
                    }
                    else
                    {
                        view?.GetPaymentMethodError();
                        view?.HideLoadingDialog();
                    }
                }
                else
                {
                    view?.GetPaymentMethodError();
                    view?.HideLoadingDialog();
                }
            }
            catch (Exception)
            {
                view?.GetPaymentMethodError();
                view?.HideLoadingDialog();
            }
        }

        /// <summary>
        /// Draws one random byte per step and maps it onto the alphabet, redrawing any byte at or
        /// above limit so that every character is equally likely. With the 62-character alphabet,
        /// 256 % 62 is 8, so limit is 248 and bytes 248 to 255 are discarded.
        /// </summary>
        private static string CreateCartId(string alphabet, int length)
        {
            var result = new char[length];
            var buffer = new byte[1];
            int limit = 256 - (256 % alphabet.Length);

            using (var rng = RandomNumberGenerator.Create())
            {
                int i = 0;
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

        /// <summary>
        /// Removes periods, trims, and appends ", " and the municipality. It lower-cases before
        /// calling ToTitleCase, because ToTitleCase leaves all-upper-case words unchanged. A null
        /// or empty address gives an empty string, even when a municipality is given.
        /// </summary>
        private string SetSupplyAddress(string address, string municipality)
        {
            string addressFormated = string.Empty;

            if (!string.IsNullOrEmpty(address))
            {
                string addressStirng = address.Replace(".", "").Trim() + ", " + municipality;
                addressFormated = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(addressStirng.ToLower());
            }
            return addressFormated;
        }

        /// <summary>
        /// Gives an empty string for a null or empty number; otherwise a fixed prefix, the number,
        /// a hyphen and the digit from ValidationUtility.AddCheckDigitCol.
        /// </summary>
        private string SetSupplyClientNumber(string supplyNumber)
        {
            string supplyClientNumber = string.Empty;

            if (!string.IsNullOrEmpty(supplyNumber))
            {
                supplyClientNumber = "Nº de cliente " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            }
            return supplyClientNumber;
        }

        /// <summary>
        /// Clearing the view makes every later view?. call do nothing, so an await that completes
        /// after the activity is gone reports nothing.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }

        public void PrepareTotalAmountForPaymentMethods(Url url)
        {
            view?.UpdateSelectedPaymentMethod(url, Idcart);
        }
    }
}
