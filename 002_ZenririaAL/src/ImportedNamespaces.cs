// Namespaces that 002's files import without using anything in them (an empty namespace of another
// project doesn't reach this one, so each is declared here), and `Constants.X`, which the files write
// for the types of the namespace Zenriria.Core.Constants.
global using Constants = Zenriria.Core.Constants;

namespace Zenriria.AL.Helpers { internal static class Imported { } }
namespace Zenriria.Core.WS { internal static class Imported { } }
namespace Zenriria.Core.Helpers { internal static class Imported { } }
namespace Zenriria.Core.Constants.Routes { internal static class Imported { } }
namespace Zenriria.BL.Repository { internal static class Imported { } }
