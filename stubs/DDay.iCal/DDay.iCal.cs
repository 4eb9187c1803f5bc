// Stand-in for the DDay.iCal Android library (with its DDay.Collections and antlr.runtime parts), which can't be
// had: the app imports three of its namespaces and takes nothing from them, and its Resource.UpdateIdValues() sets
// the library_name string id of each part. A namespace reaches another assembly only with a type in it.
namespace DDay.iCal { internal static class NamespaceMarker { } }
namespace DDay.iCal.DataTypes { internal static class NamespaceMarker { } }
namespace DDay.iCal.Serialization.iCalendar { internal static class NamespaceMarker { } }

namespace DDay.iCal.Android
{
	public partial class Resource
	{
		public partial class String
		{
			public static int library_name = 2131034112;
		}
	}
}

namespace DDay.Collections.Android
{
	public partial class Resource
	{
		public partial class String
		{
			public static int library_name = 2131034112;
		}
	}
}

namespace antlr.runtime.Android
{
	public partial class Resource
	{
		public partial class String
		{
			public static int library_name = 2131034112;
		}
	}
}
