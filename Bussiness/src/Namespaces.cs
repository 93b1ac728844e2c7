// Namespaces that files of this project import but whose types nothing here uses.
// They are declared empty so that those using directives resolve.

namespace Data.models.Shared { }
namespace Log { }
