// Namespaces that files of the app import but that hold none of the types those files use (the
// types they once held are gone from the source). Declared empty so the imports resolve.
namespace QuavaTia.Droid.App.Consts { }
namespace QuavaTia.Droid.Modules.General.Maintenance { }
namespace QuavaTia.Droid.Modules.Components.Dialogs { }
