/*
 * Drives the emergency map screen. A chain of checks (location permission, then connection, then
 * GPS) decides which panel the view shows and when the map is requested. Each camera stop at close
 * enough zoom becomes a reverse address lookup, whose first result fills the header and enables
 * confirm. Every call goes through the view reference with ?., so once OnDestroy clears it, calls
 * do nothing and each check reads as failed.
 */
using System;
using Android.Gms.Maps.Model;
using Bussiness.Base;
using Bussiness.Facade;
using Data.models.Request.Address.Retrieve;
using Data.models.Response.Address;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Map
{
    public class EmergencyMapPresenter : BasePresenter
    {
        IEmergencyMapFView view;

        /// <summary>
        /// Lookups run only at this zoom or closer. It matches the fragment's MIN_ZOOM, which is
        /// used for camera jumps.
        /// </summary>
        public const int MIN_ZOOM = 18;

        /// <summary>
        /// These fixed values are sent in every reverse lookup request.
        /// </summary>
        const int COUNTRY_ID = 57;
        const int LEVEL_TYPE = 2;
        const int DISTANCE = 15;

        /// <summary>
        /// Incremented for each lookup started. A response is applied only if no newer lookup
        /// started while it was awaited.
        /// </summary>
        int lookupVersion;

        public EmergencyMapPresenter(IEmergencyMapFView view)
        {
            this.view = view;
        }

        internal void ValidateLocalizationPermission()
        {
            if (view?.HasLocalizationAccess() == true)
            {
                ValidateConnection();
            }
            else
            {
                view?.RequestLocalizationPermision();
            }
        }

        internal void ValidateConnection()
        {
            if (view?.HasConnection() == true)
            {
                ValidateGPS();
            }
            else
            {
                view?.ShowNotConnection();
            }
        }

        internal void ValidateGPS()
        {
            if (view?.HasGPSAccess() == true)
            {
                view?.SetUpMapAsync();
            }
            else
            {
                view?.ShowNotGPS();
            }
        }

        /// <summary>
        /// Turns on the my-location layer, starts the position request, then shows the map panel.
        /// </summary>
        internal void OnMapReady()
        {
            view?.EnableMyLocalization();
            view?.GetMyPosition();
            view?.ShowMapContent();
        }

        /// <summary>
        /// Re-checks GPS only if the fragment has resumed before.
        /// </summary>
        internal void OnFragmentResume()
        {
            if (view?.GetIsFragmentResumed() == true)
            {
                ValidateGPS();
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, so lookups can overlap. Example: idle A takes
        /// lookup 1 and idle B takes lookup 2; when A's response arrives, 1 != 2, so it is dropped
        /// without hiding loading, and B's completion hides it. A failed request or an empty list
        /// hides loading but leaves confirm disabled and the header unchanged.
        /// </summary>
        public async void CallAddressByPosition(LatLng position, int zoom)
        {
            if(zoom < MIN_ZOOM || position == null)
            {
                return;
            }
            view?.ShowLoading();
            view?.DisableConfirmButton();
            int lookup = ++lookupVersion;

            FindDireccionByXYBody body = new FindDireccionByXYBody()
            {
                id_pais = COUNTRY_ID,
                tipo_nivel = LEVEL_TYPE,
                lat = position.Latitude,
                lon = position.Longitude,
                distance = DISTANCE
            };

            ServiceResponse serviceResponse = await BusinessBase<AddressBusinessFacade>.Instance.FinddirectionByXYRequest(body);

            if (lookup != lookupVersion)
            {
                return;
            }
            
            if (!serviceResponse.Success)
            {
                view?.HideLoading();
                return;
            }

            // The cast expects a successful response to carry an AddressRetriveResponse. Any other
            // body type throws InvalidCastException.
            AddressRetriveResponse resultResponse = (AddressRetriveResponse)serviceResponse.ResponseBody;

            if(resultResponse.Resultados == null || resultResponse.Resultados.Count == 0)
            {
                view?.HideLoading();
                return;
            }

            view?.SetResultAddress(resultResponse.Resultados[0]);
            view?.ShowHeaderAddres();
            view?.EnableConfirButton();
            view?.HideLoading();
        }

        /// <summary>
        /// Copies the lookup result into the case-creation model. LocalidadX takes the second
        /// comma-separated part of Locacion and LocalidadY the first. Lot, Esquina and Bloque are
        /// sent as empty strings.
        /// </summary>
        public Data.models.Request.Case.Create.DireccionXY addressByXYToAddressXY(Resultado addresByXY)
        {
            return new Data.models.Request.Case.Create.DireccionXY()
            {
                Direccion = addresByXY.Direccion_XY.Descripcion,
                IdDireccion = addresByXY.Direccion_XY.Id,
                NumeroCalle = addresByXY.Direccion_XY.NumeroMunicipal,
                Calle = addresByXY.Direccion_XY.Calle,
                IdCalle = addresByXY.Direccion_XY.IdNombreCalle,
                Municipio = addresByXY.Direccion_XY.Comuna,
                IdMunicipio = addresByXY.Direccion_XY.IdDivGeo,
                IdCiudad = addresByXY.Direccion_XY.IdPais,
                LocalidadX = getLocationXY(addresByXY.Direccion_XY.Locacion, 1),
                LocalidadY = getLocationXY(addresByXY.Direccion_XY.Locacion, 0),
                IdNivel = addresByXY.Direccion_XY.IdNivel,
                Provincia = addresByXY.Direccion_XY.Provincia,
                Region = addresByXY.Direccion_XY.Region,
                Lot = string.Empty,
                Esquina = string.Empty,
                Bloque = string.Empty
            };

        }

        /// <summary>
        /// Returns the raw text at that comma index, with no trimming or parsing; "1.5,2.5" at
        /// position 1 gives "2.5". A string with fewer parts throws IndexOutOfRangeException, and a
        /// null string throws NullReferenceException.
        /// </summary>
        internal string getLocationXY(string value, int position)
        {
            string[] data = value.Split(",", StringSplitOptions.None);
            return data[position];
        }

        internal void OnConfirmEmergencyClicked()
        {
            view?.NavigateToReportView();
        }

        internal void OnAppSettingsAgreeClicked()
        {
            view?.NavigateToAppSettings();
        }

        internal void OnFindAddressClicked()
        {
            view?.ShowSearchAddressView();
        }

        internal void OnEnableGPSClicked()
        {
            view?.NavigateToGPSSettings();
        }

        internal void  OnResultDeniedPermission()
        {
            view?.ShowPermisionDeniedOfLocalization();
        }

        internal void OnBackClicked()
        {
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
