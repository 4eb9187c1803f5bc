using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.AL;

namespace Zenriria
{
	/// <summary>
	/// The base of the app's list screens.
	/// </summary>
	public class BaseSherlockListFragment : SherlockListFragment
	{
		public void SetActivityTitle(SherlockFragmentActivity activity, int title, bool homeUpEnabled, bool enabled)
		{
			activity.SetActivityTitle(title, homeUpEnabled, enabled);
		}
	}

	/// <summary>
	/// The base of the app's other screens.
	/// </summary>
	public class BaseSherlockFragment : SherlockFragment
	{
	}
}
