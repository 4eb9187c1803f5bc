// Namespaces of Mono.Android, the Support library and the ActionBarSherlock binding that the app imports
// without calling anything in them: each only has to exist.
namespace Java.Util { internal static class Imported { } }
namespace Java.Text { internal static class Imported { } }
namespace Android.Text.Method { internal static class Imported { } }
namespace Android.Support.V4.Widget { internal static class Imported { } }
namespace Xamarin.ActionbarSherlockBinding { internal static class Imported { } }
namespace Xamarin.ActionbarSherlockBinding.Widget { internal static class Imported { } }
namespace Android.Locations { internal static class Imported { } }
namespace Android.Preferences { internal static class Imported { } }
namespace Android.Text.Util { internal static class Imported { } }
namespace Xamarin.ActionbarSherlockBinding.Graphics.Drawable { internal static class Imported { } }
