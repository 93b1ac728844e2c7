// Namespaces that files of this project import but whose types nothing here uses.
// They are declared empty so that those using directives resolve.

namespace Data.MVP.ViewModels { }
namespace Data.Sources.Router.APIGateway { }
namespace Data.database { }
namespace Data.helpers { }
namespace Data.models.Enums { }
namespace Data.models.Request.Account { }
namespace Data.models.Request.Address { }
namespace Data.models.Request.Common.Promotion { }
namespace Data.models.Request.Product { }
namespace Data.models.Request.Register { }
namespace Data.models.Request.Search.GetContract { }
namespace Data.models.Response.Agreement { }
namespace Data.models.Response.Common.Validation { }
namespace Data.models.Response.Product { }
namespace Data.models.Response.Product.DPP { }
namespace Data.models.Response.Product.ERG { }
namespace Data.models.Response.Product.ERG.CAE { }
namespace Data.models.Response.Promotion { }
namespace Data.models.Response.Promotion.ERG.CAE { }
namespace Data.models.Response.Promotion.ERG.DTT { }
namespace Data.models.Response.Property.ZipCode { }
namespace Data.models.Response.Register { }
namespace Data.models.Response.Supply.Retrive.Suministro { }
namespace Data.models.Response.V2 { }
namespace Data.services.Factory { }
namespace Data.services.api.migration { }
namespace Data.services.api.provisioning { }
