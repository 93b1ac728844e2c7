/*
 * Provides a lazily created singleton for each business facade type, plus static helpers the
 * facades share. The Set methods write country, origin system and language into the static
 * BusinessDataManager fields and set production flags on the service URL tables. Those fields
 * should be set before any PrepareHeader overload runs, because most overloads look up system
 * codes under the stored origin system. ValidateCountryParams checks that all three context values
 * were set. Each PrepareHeader variant builds a request Header and differs only in where the
 * system codes, timestamp and request id come from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bussiness.Caching;
using Bussiness.Properties;
using Common;
using Data.models.Request;
using Data.services.Properties;

namespace Bussiness.Base
{
    /// <summary>
    /// Derived classes pass themselves as T, as in class X : BusinessBase&lt;X&gt;, so each closed
    /// type gets its own static instance and its own copy of the static fields.
    /// </summary>
    public abstract class BusinessBase<T> where T : class
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the factory once, on the first read of Instance,
        /// even when several threads read Instance at the same time.
        /// </summary>
        private static readonly Lazy<T> sInstance = new Lazy<T>(() => CreateInstanceOfT());
        /// <summary>
        /// Fixed at true, so every method that copies this value switches its entries to production
        /// mode.
        /// </summary>
        private static readonly bool isPROD = true;

        public static T Instance
        {
            get
            {
                return sInstance.Value;
            }
        }

        private static T CreateInstanceOfT()
        {
            // Passing true lets Activator call a non-public constructor, which is how subclasses
            // with private constructors, such as SetGeneralDataWhenAppStartBusinessFacade, still
            // get built.
            return Activator.CreateInstance(typeof(T), true) as T;
        }



        /// <summary>
        /// The setters below write shared static state, so a value applies to every facade and
        /// every thread until it is set again.
        /// </summary>
        public static void SetCountry(string country)
        {
            BusinessDataManager.country = country;
        }

        public static void SetOriginSystem(string originSystem)
        {
            BusinessDataManager.originSystem = originSystem;
        }

        public static void SetLanguage(string language)
        {
            BusinessDataManager.language = language;
        }

        /// <summary>
        /// Applies isPROD to entries 0 through 17, so SERVICE_URL must hold at least 18 entries or
        /// the indexing throws; any entries past 17 stay unchanged.
        /// </summary>
        public static void SetEnvironmentConstants()
        {
            ServicesConstants.SERVICE_URL[0].PRD = isPROD;
            ServicesConstants.SERVICE_URL[1].PRD = isPROD;
            ServicesConstants.SERVICE_URL[2].PRD = isPROD;
            ServicesConstants.SERVICE_URL[3].PRD = isPROD;
            ServicesConstants.SERVICE_URL[4].PRD = isPROD;
            ServicesConstants.SERVICE_URL[5].PRD = isPROD;
            ServicesConstants.SERVICE_URL[6].PRD = isPROD;
            ServicesConstants.SERVICE_URL[7].PRD = isPROD;
            ServicesConstants.SERVICE_URL[8].PRD = isPROD;
            ServicesConstants.SERVICE_URL[9].PRD = isPROD;
            ServicesConstants.SERVICE_URL[10].PRD = isPROD;
            ServicesConstants.SERVICE_URL[11].PRD = isPROD;
            ServicesConstants.SERVICE_URL[12].PRD = isPROD;
            ServicesConstants.SERVICE_URL[13].PRD = isPROD;
            ServicesConstants.SERVICE_URL[14].PRD = isPROD;
            ServicesConstants.SERVICE_URL[15].PRD = isPROD;
            ServicesConstants.SERVICE_URL[16].PRD = isPROD;
            ServicesConstants.SERVICE_URL[17].PRD = isPROD;
        }

        /// <summary>
        /// Same pattern for the unique-id table over entries 0 through 12, which also gives each
        /// entry the same SOURCE_CHANNEL value.
        /// </summary>
        public static void SetUniqueIdEnvironmentConstants()
        {
            ServicesConstants.SERVICE_URL_UID[0].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[0].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[1].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[1].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[2].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[2].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[3].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[3].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[4].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[4].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[5].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[5].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[6].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[6].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[7].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[7].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[8].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[8].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[9].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[9].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[10].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[10].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[11].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[11].SOURCE_CHANNEL = "EVVANIX_APP_COL";

            ServicesConstants.SERVICE_URL_UID[12].PRD = isPROD;
            ServicesConstants.SERVICE_URL_UID[12].SOURCE_CHANNEL = "EVVANIX_APP_COL";
        }

        public static bool IsProductionEnvioment()
        {
            return isPROD;
        }

        /// <summary>
        /// Uses the literal true rather than isPROD, and sets only the first entry of the
        /// self-reading table.
        /// </summary>
        public static void SetEnvironmentConstantsSelfReading()
        {
            ServicesConstants.SERVICE_URL_SELFREADING[0].PRD = true;
        }
        


        /// <summary>
        /// Picks CodSistema from the system-code list stored under the current origin system, using
        /// position as the index. With a two-code list, position 2 throws
        /// ArgumentOutOfRangeException. FechaHora is today's local date with the time forced to
        /// T00:00:00, and IdPeticion comes from BusinessConstants.EvvanixID().
        /// </summary>
        internal static Header PrepareHeader(string methodName, int position = 0)
        {         
            List<string> systemCodes = BusinessConstants.SYSTEM_CODES[BusinessDataManager.originSystem];
            string codSistema = systemCodes[position];
            return new Header
            {
                SistemaOrigen = BusinessDataManager.originSystem,
                FechaHora = DateTime.Now.ToString("yyyy-MM-dd") + "T00:00:00",
                Funcionalidad = methodName,
                IdPeticion = BusinessConstants.EvvanixID(),
                CodSistema = codSistema
            };
        }

        /// <summary>
        /// Takes the system code directly instead of looking it up, so it needs no SYSTEM_CODES
        /// entry. FechaHora uses DateTime.ToString() in the current culture and keeps the real time
        /// of day, and IdPeticion is left empty.
        /// </summary>
        internal static Header PrepareHeader(string methodName, string backendOrigin)
        {
            string codSistema = backendOrigin;
            Header cabecera = new Header
            {
                SistemaOrigen = BusinessDataManager.originSystem,
                CodSistema = codSistema,
                Funcionalidad = methodName,
                FechaHora = DateTime.Now.ToString(),
                IdPeticion = "",


            };

            return cabecera;
        }


        /// <summary>
        /// Both header systems come from the same list. With codes [a, b], position 0 and
        /// positionNexTo 1 give SistemaOrigen a and CodSistema b; with the defaults, both are a.
        /// The timestamp and request id are left empty.
        /// </summary>
        internal static Header PrepareHeaderNextTo(string methodName, int position = 0, int positionNexTo = 0)
        {
            List<string> systemCodes = BusinessConstants.SYSTEM_CODES[BusinessDataManager.originSystem];
            string sistemaOrigen = systemCodes[position];
            string codSistema = systemCodes[positionNexTo];
            
            return new Header
            {
                SistemaOrigen = sistemaOrigen,
                FechaHora = string.Empty,
                Funcionalidad = methodName,
                IdPeticion = string.Empty,
                CodSistema = codSistema
            };
        }

        /// <summary>
        /// Works like the first overload, but the caller supplies the timestamp and request id,
        /// which are copied as given.
        /// </summary>
        internal static Header PrepareHeader(string methodName, string dateTime, string idPeticion, int position = 0)
        {
            List<string> systemCodes = BusinessConstants.SYSTEM_CODES[BusinessDataManager.originSystem];
            string codSistema = systemCodes[position];
            
            return new Header
            {
                SistemaOrigen = BusinessDataManager.originSystem,
                FechaHora = dateTime,
                Funcionalidad = methodName,
                IdPeticion = idPeticion,
                CodSistema = codSistema
            };
        }

        /// <summary>
        /// Sets SistemaOrigen to the caller's value while still looking up CodSistema under the
        /// stored origin system, so both codes must be known.
        /// </summary>
        internal static Header PrepareHeader(string methodName, string sistemaOrigen, int position = 0)
        {
            List<string> systemCodes = BusinessConstants.SYSTEM_CODES[BusinessDataManager.originSystem];
            string codSistema = systemCodes[position];

            return new Header
            {
                SistemaOrigen = sistemaOrigen,
                FechaHora = DateTime.Now.ToString("yyyy-MM-dd") + "T00:00:00",
                Funcionalidad = methodName,
                IdPeticion = BusinessConstants.EvvanixID(),
                CodSistema = codSistema
            };
        }

        /// <summary>
        /// Returns true when any of country, origin system or language is null or empty. A true
        /// result therefore means the context is incomplete, not that it is valid.
        /// </summary>
        internal static bool ValidateCountryParams()
        {
            var countryValidation = string.IsNullOrEmpty(BusinessDataManager.country);
            var originSystemValidation = string.IsNullOrEmpty(BusinessDataManager.originSystem);
            var languageValidation = string.IsNullOrEmpty(BusinessDataManager.language);
            var responseValidation = new List<bool>() { countryValidation, originSystemValidation, languageValidation }.Any(x => x == true);
            return responseValidation;
        }
    }
}
