/*
 * Maps Java class names in one package to managed wrapper types, so the runtime can pick a C# peer
 * for a Java object. RegisterPackages hands over the package prefix and its lookup function. The
 * lookup builds its "javaName:ManagedName" table on first use.
 */
namespace Java.Interop {
	internal class __TypeRegistrations {
		static string[] package_com_adobe_marketing_mobile_mappings;
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string [] {
					"com/adobe/marketing/mobile",
				}, new System.Converter<string, System.Type> [] {
					lookup_com_adobe_marketing_mobile_package,
				});
		}
		static System.Type Lookup (string[] mappings, string javaType)
		{
			var package = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java class with no mapping gives null, so no managed wrapper type is found for it.
			if (package == null) return null;
			return System.Type.GetType (package);
		}
		static System.Type lookup_com_adobe_marketing_mobile_package (string klass)
		{
			if (package_com_adobe_marketing_mobile_mappings == null) {
				package_com_adobe_marketing_mobile_mappings = new string[]{
					"com/adobe/marketing/mobile/Griffon:Com.Adobe.Marketing.Mobile.ACPGriffon",
				};
			}
			return Lookup (package_com_adobe_marketing_mobile_mappings, klass);
		}
		public __TypeRegistrations ()
		{
		}
	}
}
