using System;
using Android.App;
using Android.Runtime;
using Bussiness.Base;

namespace QuavaTia.Droid
{
    /// <summary>
    /// The app's process. Before any screen, it tells the business layer who is calling: country
    /// Colombia, origin system "COD" (the one BusinessConstants.SYSTEM_CODES maps to its systems),
    /// Spanish, and the production service environments.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            SetGeneralDataWhenAppStartBusinessFacade.SetCountry("CO");
            SetGeneralDataWhenAppStartBusinessFacade.SetOriginSystem("COD");
            SetGeneralDataWhenAppStartBusinessFacade.SetLanguage("es_ES");

            SetGeneralDataWhenAppStartBusinessFacade.SetEnvironmentConstants();
            SetGeneralDataWhenAppStartBusinessFacade.SetUniqueIdEnvironmentConstants();
            SetGeneralDataWhenAppStartBusinessFacade.SetEnvironmentConstantsSelfReading();
        }
    }
}
