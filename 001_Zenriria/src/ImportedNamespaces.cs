// Namespaces that 001's files import without using anything in them (a namespace reaches the compiler only with
// a type in it), and `Constants.X`, which the files write for the types of the namespace Zenriria.Core.Constants.
global using Constants = Zenriria.Core.Constants;

namespace Zenriria.AL.Exceptions { internal static class Imported { } }
namespace Zenriria.AL.GUIComponents { internal static class Imported { } }
namespace Zenriria.AL.Helper { internal static class Imported { } }
namespace Zenriria.AL.Infrastructure { internal static class Imported { } }
namespace Zenriria.AL.Messages { internal static class Imported { } }
namespace Zenriria.AL.Resources { internal static class Imported { } }
namespace Zenriria.AL.Settings { internal static class Imported { } }
namespace Zenriria.BL.ServiceModel { internal static class Imported { } }
namespace Zenriria.bl { internal static class Imported { } }
namespace Xamarin.Mobile { internal static class Imported { } }
