/*
 * Wraps the supply endpoints of the supply service. Each public method checks the country
 * parameters, builds a header and a typed body, awaits the matching call on
 * ServiceBase<SupplyServiceDelegate>.Instance and returns that ServiceResponse. When
 * ValidateCountryParams reports missing values, the method instead returns a failed response
 * carrying BusinessConstants.ERROR_MINIMAL_PARAMS and makes no service call. Methods that take a
 * supply number mostly normalise it with ValidationUtility.SupplyCOLCast first. The constructor
 * sets SSL values on that same service instance each time a facade is built.
 */
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Properties;
using Common.functions;
using Common.functions.Security;
using Data.models.Request;
using Data.models.Request.Supply.Create;
using Data.models.Request.Supply.Delete;
using Data.models.Request.Supply.Retrieve;
using static Data.models.Security.SSLPinningKeys;
using Data.models.Shared;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
	/// <summary>
	/// Declares no fields, so the only state it touches lives on the service instance reached
	/// through ServiceBase.
	/// </summary>
	public class SupplyBusinessFacade : BusinessBase<SupplyBusinessFacade>
	{
		public SupplyBusinessFacade()
		{
			// On iOS the keys read by SecurityHelper.ReadAllKeys are handed to the service for
			// SSL; on any other platform the service receives null instead.
			if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				var data = SecurityHelper.ReadAllKeys();
				ServiceBase<SupplyServiceDelegate>.Instance.SetSSLValues(data);
			}
			else
			{
				ServiceBase<SupplyServiceDelegate>.Instance.SetSSLValues(null);
			}
		}

		public async Task<ServiceResponse> AddSupply(string Username,
			string UltimoNumeroFactura,
			string NumeroSuministro,
			string NumeroMedidor,
			string CheckSuministroDigital = "true",
			string CodigoEmpresa = "8")
		{
			// The cast runs before validation, so the normalised number, not the raw argument, is
			// what reaches the request body.
			NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			// True means required country parameters are missing; the response is failed locally
			// and no request is sent.
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new AddSupplyRequest();
				// The operation name selects the backend action; the integer is passed through to
				// PrepareHeader unchanged.
				var header = PrepareHeader("addSupply", 0);
				var body = PrepareBodyAddSupply(Username,
					UltimoNumeroFactura,
					NumeroSuministro,
					NumeroMedidor,
					CheckSuministroDigital,
					CodigoEmpresa);
				request.Body = body;
				request.Header = header;
				var result = await ServiceBase<SupplyServiceDelegate>.Instance.AddSupply(request);

				// The service's response replaces the locally built one, so its Success and
				// Message go straight back to the caller.
				response = result;
			}

			return response;
		}

		static AddSupplyBody PrepareBodyAddSupply(string Username,
			string UltimoNumeroFactura,
			string NumeroSuministro,
			string NumeroMedidor,
			string CheckSuministroDigital,
			string CodigoEmpresa = "8")
		{
			// Every body built by this method carries the evvanixID from BusinessConstants
			// alongside the user, bill and meter data.
			var body = new AddSupplyBody
			{
				Username = Username,
				UltimoNumeroFactura = UltimoNumeroFactura,
				NumeroSuministro = NumeroSuministro,
				NumeroMedidor = NumeroMedidor,
				CodigoEmpresa = string.Empty,
				CheckSuministroDigital = "true",
				evvanixID = BusinessConstants.EvvanixID()
			};
			return body;
		}

		public async Task<ServiceResponse> SupplyDetail(string NumeroSuministro, string CodigoEmpresa = "8")
		{
			NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new SupplyDetailRequest();
				// This header passes 1 as its second argument where addSupply and getSupplies pass
				// 0, so keep each method's own value when editing.
				var header = PrepareHeader("getSupplyDetail", 1);
				var body = PrepareBodySupplyDetail(NumeroSuministro, CodigoEmpresa);
				request.Body = body;
				request.Header = header;
				var result = await ServiceBase<SupplyServiceDelegate>.Instance.GetDetailSuppy(request);

				response = result;
			}

			return response;
		}

		static SupplyDetailBody PrepareBodySupplyDetail(string NumeroSuministro,
			string CodigoEmpresa)
		{
			var body = new SupplyDetailBody
			{
				NumeroSuministro = NumeroSuministro,
				CodigoEmpresa = CodigoEmpresa,
				evvanixID = BusinessConstants.EvvanixID()
			};

			return body;
		}

		public async Task<ServiceResponse> Supply(string Username)
		{
			// Supply takes only a username, so no supply-number cast is needed before validation.
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new SuppliesRequest();
				var header = PrepareHeader("getSupplies", 0);
				var body = PrepareBodySupply(Username);
				request.Body = body;
				request.Header = header;
				var result = await ServiceBase<SupplyServiceDelegate>.Instance.GetSupply(request);

				response = result;
			}

			return response;
		}

		public async Task<ServiceResponse> SupplyFailureAtHome(string NumberSupply)
		{
			// No SupplyCOLCast here; the number is instead cut at its first hyphen when the body
			// is built.
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new SupplyCaseRequest();
				// Uses PrepareHeaderNextTo, which takes a third integer argument that the other
				// methods' headers do not.
				var header = PrepareHeaderNextTo("getCorteEnergia", 0, 3);
				// The country code is fixed to "COL" rather than taken from the caller.
				var body = PrepareBodySupplyFailureAtHome(NumberSupply, "COL");
				request.Body = body;
				request.Header = header;

				var result = await ServiceBase<SupplyServiceDelegate>.Instance.GetSupply(request);

				response = result;
			}

			return response;
		}

		static SuppliesBody PrepareBodySupply(string Username)
		{
			var body = new SuppliesBody
			{
				evvanixID = BusinessConstants.EvvanixID(),
				Username = Username
			};
			return body;
		}

		public async Task<ServiceResponse> SupplyInfo(string NumeroSuministro, string CodigoEmpresa = "8")
		{
			NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new SupplyInfoRequest();
				var header = PrepareHeader("getSupplyInfo", 1);
				var body = PrepareBodySupplyInfo(NumeroSuministro, CodigoEmpresa);
				request.Body = body;
				request.Header = header;
				var result = await ServiceBase<SupplyServiceDelegate>.Instance.GetSupplyInfo(request);

				response = result;
			}

			return response;
		}

		static SupplyInfoBody PrepareBodySupplyInfo(string NumeroSuminstro,
			string CodigoEmpresa)
		{
			// Builds the body as JSON text by concatenation, so the supply number and company code
			// end up as the two string values in that text.
			var body = "{\"NumeroSuministro\":  \"" + NumeroSuminstro + "\"," +
			           "  \"CodigoEmpresa\":  \"" + CodigoEmpresa + "\"}";

			// Deserializing fills only the two properties named in the text; nothing else, such as
			// an evvanixID, is assigned here.
			var bodyFinal = JsonConvert.DeserializeObject<SupplyInfoBody>(body);
			return bodyFinal;
		}

		static SupplyCaseBody PrepareBodySupplyFailureAtHome(string NumeroSuminstro,
			string country)
		{
			// For example "12345-6" becomes "12345"; a number without a hyphen is kept whole, and
			// a null number throws before any request is made.
			NumeroSuminstro = NumeroSuminstro.Split("-")[0];
			var body = new SupplyCaseBody {CountryCode = country, ContractNumber = NumeroSuminstro};
			return body;
		}

		public async Task<ServiceResponse> DeleteSupply(string Username,
			string NumeroSuministro,
			string CodigoEmpresa)
		{
			NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new RemoveSupplyRequest();
				// Uses the removeSupply operation with 0 as the header's integer argument, the
				// same value addSupply uses.
				var header = PrepareHeader("removeSupply", 0);
				var body = PrepareBodyRemoveSupply(Username, NumeroSuministro, CodigoEmpresa);
				request.Body = body;
				request.Header = header;
				var result = await ServiceBase<SupplyServiceDelegate>.Instance.DeleteSupply(request);

				response = result;
			}

			return response;
		}

		static RemoveSupplyBody PrepareBodyRemoveSupply(string Username,
			string NumeroSuministro,
			string CodigoEmpresa)
		{
			var body = new RemoveSupplyBody
			{
				Username = Username,
				NumeroSuministro = NumeroSuministro,
				CodigoEmpresa = "8",
				evvanixID = BusinessConstants.EvvanixID()
			};

			return body;
		}

		public async Task<ServiceResponse> SupplyGeneralData(string supplyNumber)
		{
			supplyNumber = ValidationUtility.SupplyCOLCast(supplyNumber);
			var emptyParams = ValidateCountryParams();
			var response = new ServiceResponse();
			if (emptyParams)
			{
				response.Success = false;
				response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
			}
			else
			{
				var request = new SupplyGeneralDataRequestFaro();
				// This header passes 4, a value no other method here uses.
				var header = PrepareHeader("getSupplyGeneralData", 4);
				var body = PrepareBodySupplyGeneralData(supplyNumber);
				request.Body = body;
				request.Header = header;
				// The request type here is SupplyGeneralDataRequestFaro, so this call uses the
				// Faro body shape rather than the one used by the other supply calls.
				var result = await ServiceBase<SupplyServiceDelegate>.Instance.GetGeneralData(request);

				response = result;
			}

			return response;
		}

		static SupplyGeneralDataBodyFaro PrepareBodySupplyGeneralData(string supplyNumber)
		{
			// The company code is the literal "CO10", not the "8" default that appears in the
			// other method signatures.
			var body = new SupplyGeneralDataBodyFaro
			{
				NumeroSuministro = supplyNumber,
				CodigoEmpresa = "CO10"
			};
			return body;
		}
	}
}
