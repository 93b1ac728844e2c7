/*
 * Wraps the shared AddressServiceDelegate for address and map lookups. Each public lookup first
 * runs ValidateCountryParams from the base class, then either returns a failure response or
 * forwards the call to the delegate and returns the delegate's response unchanged. The constructor
 * sets the delegate's SSL values, so that step runs before any lookup made through a new facade.
 * For coordinate lookups, a bounding box around the point is turned into a query string. Two
 * parsers turn JSON arrays into blackout-schedule and street-lighting lists and skip any rows they
 * cannot read.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Properties;
using Common.functions.Security;
using Data.models.Request.Address.Retrieve;
using Data.models.Response.Address;
using Data.models.Response.Maps;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using System.Collections.Generic;
using System.Globalization;
using Realms;

namespace Bussiness.Facade
{
    public class AddressBusinessFacade : BusinessBase<AddressBusinessFacade>
    {

        public AddressBusinessFacade()
        {
            // On iOS the delegate receives the keys read by SecurityHelper.ReadAllKeys, and on any
            // other platform it receives null. The delegate is a shared instance, so each new
            // facade sets these values again for every caller of the delegate.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                AddressServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                AddressServiceDelegate.Instance.SetSSLValues(null);
            }
            
        }

        public async Task<ServiceResponse> FindBlackoutSchedule()
        {
            var validateParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();
            // A true result from ValidateCountryParams means the minimal parameters are not met.
            // The caller then gets Success false with ERROR_MINIMAL_PARAMS, and the service is not
            // called.
            if (validateParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else 
            {
                ServiceResponse serviceResponse = await AddressServiceDelegate.Instance.FindBlackoutScheduleCO();
                response = serviceResponse;
            }

            return response;
        }

        public async Task<ServiceResponse> FinddirectionByXYRequest(FindDireccionByXYBody bodyFindDireccionByXY)
        {
            var validateParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();
            // Same validation gate as FindBlackoutSchedule. When it passes, the body goes to
            // FindDireccionByXY as given.
            if (validateParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else 
            {
                ServiceResponse serviceResponse = await AddressServiceDelegate.Instance.FindDireccionByXY(bodyFindDireccionByXY);
                response = serviceResponse;
            }

            return response;
        }

        public async Task<Resultado> FinddirectionByXYRequest_CO(FindDireccionByXYBody bodyFindDireccionByXY)
        {
            // The result is built from the fixed values below, with no service call, and Status
            // and Enriquecimiento stay null.
            DireccionXY direccionXY = new DireccionXY()
            {
                Descripcion = "CALLE 10 NUMERO 1 23, BARRIO EJEMPLO, BOGOTA D C",
                Id = "573792653",
                NumeroMunicipal = "23",
                Calle = "CALLE 10",
                IdNombreCalle = "0",
                Comuna = "BOGOTA D C",
                IdDivGeo = "57",
                IdPais = "57",
                Locacion = "-74.08175000,4.60971000",
                IdNivel = "3",
                Provincia = "BOGOTA D C",
                Region = "BOGOTA D C"
            };
            return new Resultado()
            {
                Direccion_XY = direccionXY,
                Status = null,
                Enriquecimiento = null
            };
        }

        public async Task<ServiceResponse> FinddirectionByXYRequest(double longitud, double latitud)
        {
            // The parameter order is longitude first. The query is built before the validation
            // gate, so it is computed even when the call is rejected.
            var request = buildNearbyPointsQuery(longitud, latitud);
            var validateParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();
            if (validateParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                // Unlike the body-based overload, this overload sends the query string to
                // FindDireccionByXYCO.
                ServiceResponse serviceResponse = await AddressServiceDelegate.Instance.FindDireccionByXYCO(request);
                response = serviceResponse;
            }
            return response;
        }

        public async Task<ServiceResponse> FindFreeStringRequest(FindFreeStringBody bodyFindFreeString)
        {
            var validateParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();
            if (validateParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else 
            {
                FindFreeStringBody newbodyFindFreeString = new FindFreeStringBody { 
                };
                ServiceResponse serviceResponse = await AddressServiceDelegate.Instance.FindFreeString(bodyFindFreeString);
                response = serviceResponse;
            }

            return response;
        }

        //---xy

        private double radiansToDegrees(double radians)
        {
            double pi = Math.PI;
            return radians * (180.0 / pi);
        }

        private double degreesToRadians(double degrees)
        {
            double pi = Math.PI;
            return degrees * (pi / 180.0);
        }

        private double degToRad(double deg)
        {
            return deg * (Math.PI / 180);
        }
        /// <summary>
        /// The box's half-height is distance / R radians converted to degrees, and its half-width
        /// is Asin of that ratio divided by cos(latitude). Example at latitude 4.60971: 0.3 / 6371
        /// ≈ 4.709e-5 rad ≈ 0.002698 degrees, so B spans about 4.60701 to 4.61241. cos(4.60971°) ≈
        /// 0.99676, which widens the longitude half-width to about 0.002707.
        /// </summary>
        private string buildNearbyPointsQuery(double longitud, double latitud)
        {
            var R = 6371;
            var distance = 0.300;
            var up_latitude = latitud + radiansToDegrees(distance / R);
            var down_latitude = latitud - radiansToDegrees(distance / R);
            var up_longitud = longitud + radiansToDegrees(Math.Asin(distance / R) / Math.Cos(degreesToRadians(latitud)));
            var down_longitud = longitud - radiansToDegrees(Math.Asin(distance / R) / Math.Cos(degreesToRadians(latitud)));
            var limit = 1000;
            // The interpolation writes the four bounds in the current culture's number format.
            var request = $"Select%20A%2C%20B%2C%20C%0AWhere%20B%20%3E%3D%20{down_latitude}%20And%20B%20%3C%3D%20{up_latitude}%0AAnd%20C%20%3E%3D%20{down_longitud}%20And%20C%20%3C%3D%20{up_longitud}%0ALimit%20{limit}";
            // Commas in the query text are already encoded as %2C, so this only changes decimal
            // commas written by a comma-decimal culture, e.g. 4,607 becomes 4.607.
            request = request.Replace(",", ".");
            return request;
        }

        /// <summary>
        /// Maps each row (city, place at 1, address at 2, start at 3, end at 4, "lat lon" at 5) to a schedule;
        /// rows that fail to parse are logged and skipped, so the result can be shorter than the
        /// input.
        /// </summary>
        public List<BlackouSchedule> GetBlackOutCheduletList(JArray array)
        {
            List<BlackouSchedule> model = new List<BlackouSchedule>();

            for (var i = 0; i < array.Count; i++)
            {
                try
                {
                    var item_model = new BlackouSchedule();
                    item_model.city = array[i][0].ToString();
                    item_model.place = array[i][1].ToString();
                    item_model.address = array[i][2].ToString();
                    item_model.startDate = array[i][3].ToString();
                    item_model.endDate = array[i][4].ToString();
                    string latitudeAndLongitude = array[i][5].ToString();
                    // A decimal comma becomes a dot and the value is parsed with the invariant
                    // culture, so "4,6 -74,08" yields 4.6 and -74.08.
                    item_model.latitude = double.Parse(GetLatitudeAndLongitude(latitudeAndLongitude, 0).Replace(",", "."), CultureInfo.InvariantCulture);
                    item_model.longitude = double.Parse(GetLatitudeAndLongitude(latitudeAndLongitude, 1).Replace(",", "."), CultureInfo.InvariantCulture);
                    model.Add(item_model);
                }
                catch (Exception ex)
                {
                    System.Console.Write(ex.Message);
                }

            }

            return model;
        }

        /// <summary>
        /// Splits on single spaces with no trimming. A doubled space leaves an empty entry that
        /// fails to parse, and a position past the last entry throws IndexOutOfRangeException.
        /// GetBlackOutCheduletList catches both cases and skips the row.
        /// </summary>
        public string GetLatitudeAndLongitude(string value, int position)
        {
            string[] lan = value.Split(" ");
            return lan[position];
        }

        /// <summary>
        /// Each row is an object with a "c" array of cells, each cell holding its value under "v":
        /// cell 0 is the name, cell 1 the latitude and cell 2 the longitude. Coordinates use the
        /// same comma-to-dot, invariant-culture parsing as the blackout list. A row missing a cell
        /// or failing to parse is logged and skipped.
        /// </summary>
        public List<StreetLightingCO> GetPointList(JArray array)
        {
            List<StreetLightingCO> model = new List<StreetLightingCO>();

            for (var i = 0; i < array.Count; i++)
            {
                try
                {
                    var item_model = new StreetLightingCO();
                    item_model.name = array[i]["c"][0]["v"].ToString();
                    item_model.latitud = double.Parse(array[i]["c"][1]["v"].ToString().Replace(",", "."), CultureInfo.InvariantCulture);
                    item_model.longitud = double.Parse(array[i]["c"][2]["v"].ToString().Replace(",", "."), CultureInfo.InvariantCulture);
                    model.Add(item_model);
                }
                catch (Exception ex)
                {
                    System.Console.Write(ex.Message);
                }

            }

            return model;
        }
    }
}
