// Stand-in for the company's backend API and for the payment gateway behind it: the collector's
// operations that PaymentMethodServiceDelegate calls (no {Header, Body} envelope: the debts of a
// supply on /paymentmethod/retrieve, the payment methods for a cart on /paymentmethod/create) and
// the gateway's pages under /gateway/ (served without a token, as a browser opens them): a
// method's checkout page for a cart, its pay link that settles the cart and redirects to the
// return link, the return page itself (".../utility-payments.example/response?cart=..&
// transaction_status=OK|PENDING|REJECTED", the address the app's payment web view watches) and
// the methods' icons. A supply's debts are its open CuentasContrato, one per invoice.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The gateway's payment methods (seed.json's "PaymentMethods").</summary>
        public List<PaymentMethod> PaymentMethods { get; set; } = new List<PaymentMethod>();

        /// <summary>The carts sent to the gateway (seed.json's "PaymentCarts").</summary>
        public List<PaymentCart> PaymentCarts { get; set; } = new List<PaymentCart>();
    }

    public class PaymentMethod
    {
        /// <summary>The method's code in the gateway's addresses, e.g. PSE.</summary>
        public string Code { get; set; }
        public string Btn_name { get; set; }
    }

    /// <summary>A cart as the collector received it, and what the gateway did with it.</summary>
    public class PaymentCart
    {
        public string Idcart { get; set; }
        public string NumeroSuministro { get; set; }
        public string Channel { get; set; }
        public long TotalCart { get; set; }
        /// <summary>The invoices (NumeroFactura) in the cart.</summary>
        public List<string> Facturas { get; set; } = new List<string>();
        /// <summary>CREADO, then at the gateway PAGADO, EN_PROCESO (the bank hasn't settled) or RECHAZADO.</summary>
        public string Estado { get; set; }
        /// <summary>The gateway method (PaymentMethod.Code) it was paid with.</summary>
        public string MedioPago { get; set; }
    }
}

namespace Backend.Operations
{
    static class PaymentOperations
    {
        /// <summary>
        /// The supply's open invoices as the collector lists them. Return.codigo_retorno: "0" with
        /// Deuda, "5" when nothing is owed, "108" while a cart of the supply is in process at the
        /// gateway, "1" for a supply the store doesn't hold.
        /// </summary>
        [Rest("POST", "/paymentmethod/retrieve")]
        static IResult GetDebts(RestCall call)
        {
            var supply = call.Store.Supply(call.Str("valor_busqueda"));
            if (supply == null)
            {
                return Return("1", "Suministro no encontrado");
            }

            if (call.Store.PaymentCarts.Any(c => c.NumeroSuministro == supply.CodigoSuministro && c.Estado == "EN_PROCESO"))
            {
                return Return("108", "El suministro tiene un pago en proceso");
            }

            var debts = Debts(supply);
            if (debts.Count == 0)
            {
                return Return("5", "El suministro no tiene deuda");
            }

            return Return("0", "OK", debts.Select(d => new
            {
                trx_id_rdd = int.Parse(d.Factura, CultureInfo.InvariantCulture),
                cod_barra = "(415)7709998000019(8020)" + supply.CodigoSuministro + d.Factura + "(3900)" + d.Monto.ToString("D10", CultureInfo.InvariantCulture),
                tipo_deuda = d.Descripcion,
                monto_deuda = d.Monto.ToString(CultureInfo.InvariantCulture),
                tipo_documento = "FA",
                numero_documento = d.Factura,
                fecha_emision = d.Emision,
                fecha_vencimiento = d.Vencimiento,
                nombre_cliente = supply.NombreCuenta,
                estado_cliente = "ACTIVO",
                direccion = supply.Direccion
            }).ToArray());
        }

        /// <summary>
        /// Takes the cart (paymentCart: cart{Idcart, TotalCart}, Item[{Id: the invoice, Description1:
        /// the supply, TotalPrice}]), keeps it and answers the gateway's methods for it
        /// (Cod_retorno "0", Cart, Urls[{Btn_name, Btn_url, Image_url}]); "1" when the items are
        /// not open invoices of the supply at their amounts or the total is not their sum.
        /// </summary>
        [Rest("POST", "/paymentmethod/create")]
        static IResult GetPaymentMethods(RestCall call)
        {
            var paymentCart = call.Body?["paymentCart"] as JsonObject;
            var items = (paymentCart?["Item"] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            string idcart = paymentCart?["cart"]?["Idcart"]?.ToString();
            string totalCart = paymentCart?["cart"]?["TotalCart"]?.ToString();
            string supplyNumber = items.FirstOrDefault()?["Description1"]?.ToString();
            var supply = call.Store.Supply(supplyNumber);

            if (string.IsNullOrEmpty(idcart) || items.Count == 0 || supply == null)
            {
                return Methods("1", "Carrito vacío o suministro no encontrado");
            }

            var debts = Debts(supply);
            foreach (var item in items)
            {
                var debt = debts.FirstOrDefault(d => d.Factura == item["Id"]?.ToString());
                if (item["Description1"]?.ToString() != supply.CodigoSuministro || debt == null
                    || item["TotalPrice"]?.ToString() != debt.Monto.ToString(CultureInfo.InvariantCulture))
                {
                    return Methods("1", "La factura " + item["Id"] + " no está pendiente por ese valor");
                }
            }

            long total = items.Sum(i => long.Parse(i["TotalPrice"].ToString(), CultureInfo.InvariantCulture));
            if (totalCart != total.ToString(CultureInfo.InvariantCulture))
            {
                return Methods("1", "El total del carrito no es la suma de sus ítems");
            }

            call.Store.PaymentCarts.RemoveAll(c => c.Idcart == idcart);
            call.Store.PaymentCarts.Add(new PaymentCart
            {
                Idcart = idcart,
                NumeroSuministro = supply.CodigoSuministro,
                Channel = paymentCart["Channel"]?.ToString(),
                TotalCart = total,
                Facturas = items.Select(i => i["Id"].ToString()).ToList(),
                Estado = "CREADO"
            });

            string gateway = call.Request.Scheme + "://" + call.Request.Host + "/gateway/";
            Console.WriteLine("backend: gateway cart " + idcart + " for supply " + supply.CodigoSuministro + ", $" + total
                + "; its return link: " + gateway + "utility-payments.example/response?cart=" + idcart + "&transaction_status=OK");

            var urls = call.Store.PaymentMethods.Select(m => new
            {
                m.Btn_name,
                Btn_url = gateway + m.Code + "?cart=" + idcart,
                Image_url = gateway + "icons/" + m.Code + ".png"
            }).ToArray();

            return Methods("0", "OK", new { Idcart = idcart, TotalCart = total.ToString(CultureInfo.InvariantCulture) }, urls);
        }

        /// <summary>
        /// The gateway's pages (GET /gateway/...; Server maps them without a token):
        /// icons/CODE.png; CODE?cart=ID, the checkout page; CODE/pay?cart=ID&amp;transaction_status=S,
        /// which settles the cart and redirects to the return link; and the return page.
        /// </summary>
        internal static IResult Gateway(Store store, HttpRequest request)
        {
            string path = request.Path.Value.Substring("/gateway/".Length);
            string base_ = request.Scheme + "://" + request.Host + "/gateway/";
            var cart = store.PaymentCarts.FirstOrDefault(c => c.Idcart == request.Query["cart"].ToString());
            string status = request.Query["transaction_status"].ToString();

            if (path.StartsWith("icons/") && store.PaymentMethods.Any(m => path == "icons/" + m.Code + ".png"))
            {
                return Results.Bytes(Convert.FromBase64String(Icon), "image/png");
            }

            if (path == "utility-payments.example/response" && cart != null)
            {
                return Page("Resultado del pago", "Carrito " + cart.Idcart + ": " + cart.Estado + " (" + status + ")");
            }

            var method = store.PaymentMethods.FirstOrDefault(m => path == m.Code || path == m.Code + "/pay");
            if (method == null || cart == null)
            {
                return Results.NotFound("No such gateway page or cart: " + path);
            }

            if (path == method.Code)
            {
                string link = base_ + method.Code + "/pay?cart=" + cart.Idcart + "&transaction_status=";
                return Page(method.Btn_name, "Suministro " + cart.NumeroSuministro + ", facturas " + string.Join(", ", cart.Facturas)
                    + ". Total $" + cart.TotalCart + ".<br><a href=\"" + link + "OK\">Pagar</a> <a href=\"" + link
                    + "PENDING\">Pago pendiente</a> <a href=\"" + link + "REJECTED\">Cancelar</a>");
            }

            if (cart.Estado == "CREADO" || cart.Estado == "EN_PROCESO")
            {
                Settle(store, cart, method, status);
            }

            return Results.Redirect(base_ + "utility-payments.example/response?cart=" + cart.Idcart + "&transaction_status=" + status);
        }

        /// <summary>
        /// OK pays the cart's invoices: they leave the supply's open debts, are marked paid and
        /// enter its payments. PENDING leaves the cart in process; anything else refuses it.
        /// </summary>
        static void Settle(Store store, PaymentCart cart, PaymentMethod method, string status)
        {
            cart.MedioPago = method.Code;
            cart.Estado = status == "OK" ? "PAGADO" : status == "PENDING" ? "EN_PROCESO" : "RECHAZADO";
            Console.WriteLine("backend: gateway cart " + cart.Idcart + " " + cart.Estado);
            if (cart.Estado != "PAGADO")
            {
                return;
            }

            var supply = store.Supply(cart.NumeroSuministro);
            string today = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            foreach (var debt in Debts(supply).Where(d => cart.Facturas.Contains(d.Factura)))
            {
                supply.CuentasContrato.RemoveAll(c => c["NumeroFactura"]?.ToString() == debt.Factura);
                foreach (var invoice in supply.ListaFacturas.Where(f => f["NumeroFactura"]?.ToString() == debt.Factura))
                {
                    invoice["EstadoFactura"] = "Pagada";
                }

                supply.ListaPagos.Insert(0, new JsonObject
                {
                    ["IdPago"] = "PG" + debt.Factura,
                    ["NumeroFactura"] = debt.Factura,
                    ["Monto"] = debt.Monto.ToString(CultureInfo.InvariantCulture),
                    ["FechaPago"] = today,
                    ["LugarPago"] = method.Btn_name,
                    ["EntidadRecaudadora"] = method.Btn_name,
                    ["ClaseDocumento"] = "Factura",
                    ["Descripcion"] = "Pago en línea " + cart.Idcart
                });
            }
        }

        sealed class Debt
        {
            public string Factura;
            public long Monto;
            public string Descripcion;
            public string Emision;
            public string Vencimiento;
        }

        /// <summary>The supply's open CuentasContrato added up per invoice, oldest due first.</summary>
        static List<Debt> Debts(Supply supply)
        {
            return supply.CuentasContrato
                .GroupBy(c => c["NumeroFactura"]?.ToString())
                .Select(g => new Debt
                {
                    Factura = g.Key,
                    Monto = SupplyDetailOperations.Total(g),
                    Descripcion = string.Join(" y ", g.Select(c => c["DescripcionNegocio"]?.ToString())),
                    Emision = supply.ListaFacturas.FirstOrDefault(f => f["NumeroFactura"]?.ToString() == g.Key)?["FechaExpedicion"]?.ToString(),
                    Vencimiento = g.Min(c => c["FechaVencimiento"]?.ToString())
                })
                .OrderBy(d => d.Vencimiento)
                .ToList();
        }

        static IResult Return(string code, string description, object[] debts = null)
        {
            return Results.Json(new { Return = new { codigo_retorno = code, descripcion_retorno = description, Deuda = debts } }, Json.Options);
        }

        static IResult Methods(string code, string description, object cart = null, object[] urls = null)
        {
            return Results.Json(new { Cod_retorno = code, Des_retorno = description, Cart = cart, Urls = urls }, Json.Options);
        }

        static IResult Page(string title, string html)
        {
            return Results.Content("<html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><h1>"
                + WebUtility.HtmlEncode(title) + "</h1><p>" + html + "</p></body></html>", "text/html; charset=utf-8");
        }

        // A 1x1 PNG: the methods' icon.
        const string Icon = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";
    }
}
