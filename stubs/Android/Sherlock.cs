// Stand-in for the ActionBarSherlock Xamarin binding (Xamarin.ActionbarSherlockBinding.App / .Views, and the
// older ActionBarSherlock.App names): the action bar with its title and tabs, and options and context menus that
// the activity and its fragments fill and answer.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using View = Android.Views.View;
using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Xamarin.ActionbarSherlockBinding.Views;

namespace Xamarin.ActionbarSherlockBinding.Views
{
	public interface IMenuItem : global::Android.Runtime.IJavaObject
	{
		int ItemId { get; }
		View ActionView { get; }
		IMenuItem SetIcon(int iconRes);
		IMenuItem SetTitle(int title);
		IMenuItem SetEnabled(bool enabled);
		IMenuItem SetActionView(View view);
		void SetShowAsAction(int actionEnum);
	}

	public interface IMenu : global::Android.Runtime.IJavaObject
	{
		IMenuItem Add(int groupId, int itemId, int order, int titleRes);
	}

	/// <summary>
	/// Has no Inflate method, unlike the binding's MenuInflater, which inflates a menu resource
	/// into a menu.
	/// </summary>
	public class MenuInflater : Java.Lang.Object { }

	// an options or context menu as the app fills it; its items are menu items of both kinds
	public class Menu : Java.Lang.Object, IMenu, global::Android.Views.IContextMenu
	{
		readonly List<Item> items = new List<Item>();
		readonly Func<Item, bool> chosen;

		public Menu() { }
		internal Menu(Func<Item, bool> chosen) { this.chosen = chosen; }

		public IReadOnlyList<Item> Items => items;

		public string HeaderTitle { get; private set; }
		public global::Android.Views.IContextMenu SetHeaderTitle(string title) { HeaderTitle = title; return this; }

		// a context menu's item is chosen
		public bool Choose(Item item) => chosen != null && chosen(item);

		/// <summary>
		/// The group and order are ignored, so items stay in the order they were added, where
		/// Android sorts them by their order value.
		/// </summary>
		public IMenuItem Add(int groupId, int itemId, int order, int titleRes)
		{
			var item = new Item(itemId, titleRes == 0 ? "" : Resources.App.GetString(titleRes));
			items.Add(item);
			return item;
		}

		global::Android.Views.IMenuItem global::Android.Views.IContextMenu.Add(int groupId, int itemId, int order, int titleRes) => (Item)Add(groupId, itemId, order, titleRes);

		public sealed class Item : Java.Lang.Object, IMenuItem, global::Android.Views.IMenuItem
		{
			internal Item(int itemId, string title) { ItemId = itemId; Title = title; }
			public int ItemId { get; }
			public string Title { get; private set; }
			public IMenuItem SetTitle(int title) { Title = Resources.App.GetString(title); return this; }
			public string Icon { get; private set; }
			public bool Enabled { get; private set; } = true;
			public int ShowAsAction { get; private set; }
			public View ActionView { get; private set; }
			public IMenuItem SetIcon(int iconRes) { Icon = Resources.NameOf(iconRes); return this; }
			public IMenuItem SetEnabled(bool enabled) { Enabled = enabled; return this; }
			public IMenuItem SetActionView(View view) { ActionView = view; return this; }
			/// <summary>
			/// Only records the flags; no item is moved into an action bar as the binding does.
			/// </summary>
			public void SetShowAsAction(int actionEnum) { ShowAsAction = actionEnum; }
		}
	}
}

namespace Xamarin.ActionbarSherlockBinding.App
{
	public class ActionBar : Java.Lang.Object
	{
		public const int NavigationModeTabs = 2;
		readonly List<Tab> tabs = new List<Tab>();
		readonly SherlockFragmentActivity activity;

		internal ActionBar(SherlockFragmentActivity activity) { this.activity = activity; }

		public string Title { get; set; }
		public bool DisplayHomeAsUpEnabled { get; private set; }
		public bool HomeButtonEnabled { get; private set; }
		public bool DisplayShowHomeEnabled { get; private set; }
		public int NavigationMode { get; set; }
		public IReadOnlyList<Tab> Tabs => tabs;
		public Tab SelectedTab { get; private set; }

		public void SetTitle(int resId) { Title = activity.Resources.GetString(resId); }
		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { DisplayHomeAsUpEnabled = showHomeAsUp; }
		public void SetHomeButtonEnabled(bool enabled) { HomeButtonEnabled = enabled; }
		public void SetDisplayShowHomeEnabled(bool showHome) { DisplayShowHomeEnabled = showHome; }

		public Tab NewTab() => new Tab(this);

		// the first tab added is selected
		public void AddTab(Tab tab)
		{
			tabs.Add(tab);
			if (SelectedTab == null)
				SelectTab(tab);
		}

		// the listeners are told in a transaction that is committed after them
		public void SelectTab(Tab tab)
		{
			var transaction = activity.SupportFragmentManager.BeginTransaction();
			if (tab == SelectedTab) {
				tab.Listener?.OnTabReselected(tab, transaction);
			} else {
				var old = SelectedTab;
				if (old != null)
					old.Listener?.OnTabUnselected(old, transaction);
				SelectedTab = tab;
				tab.Listener?.OnTabSelected(tab, transaction);
			}
			transaction.Commit();
		}

		public class Tab : Java.Lang.Object
		{
			readonly ActionBar bar;
			internal Tab(ActionBar bar) { this.bar = bar; }

			public Java.Lang.Object Tag { get; private set; }
			internal ITabListener Listener { get; private set; }
			public int Position => bar.tabs.IndexOf(this);

			public Tab SetTag(Java.Lang.Object obj) { Tag = obj; return this; }
			public View CustomView { get; private set; }
			public Tab SetCustomView(View view) { CustomView = view; return this; }
			public Tab SetCustomView(int layoutResId) => SetCustomView(bar.activity.LayoutInflater.Inflate(layoutResId, null));
			public Tab SetTabListener(ITabListener listener) { Listener = listener; return this; }
			public void Select() => bar.SelectTab(this);
		}

		public interface ITabListener : global::Android.Runtime.IJavaObject
		{
			void OnTabReselected(Tab tab, FragmentTransaction ft);
			void OnTabSelected(Tab tab, FragmentTransaction ft);
			void OnTabUnselected(Tab tab, FragmentTransaction ft);
		}
	}

	interface IOptionsMenuFragment
	{
		bool HasOptionsMenu { get; }
		void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater);
		void OnPrepareOptionsMenu(IMenu menu);
		bool OnOptionsItemSelected(IMenuItem item);
	}

	public class SherlockFragmentActivity : FragmentActivity
	{
		public SherlockFragmentActivity() { SupportActionBar = new ActionBar(this); }

		public ActionBar SupportActionBar { get; }

		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
		public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

		IEnumerable<IOptionsMenuFragment> MenuFragments =>
			SupportFragmentManager.Fragments.Where(f => f.IsVisible).OfType<IOptionsMenuFragment>().Where(f => f.HasOptionsMenu);

		// the options menu as the activity and its shown fragments fill it now
		public Menu OptionsMenu
		{
			get {
				var menu = new Menu();
				OnCreateOptionsMenu(menu);
				foreach (var f in MenuFragments) f.OnCreateOptionsMenu(menu, new MenuInflater());
				OnPrepareOptionsMenu(menu);
				foreach (var f in MenuFragments) f.OnPrepareOptionsMenu(menu);
				return menu;
			}
		}

		// a chosen item goes to the activity, then to the fragments until one takes it
		public bool SelectOptionsItem(IMenuItem item) =>
			OnOptionsItemSelected(item) || MenuFragments.ToList().Any(f => f.OnOptionsItemSelected(item));
	}

	public class SherlockFragment : Fragment, IOptionsMenuFragment
	{
		public SherlockFragmentActivity SherlockActivity => (SherlockFragmentActivity)Activity;
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual void OnPrepareOptionsMenu(IMenu menu) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
	}

	public class SherlockListFragment : ListFragment, IOptionsMenuFragment
	{
		public SherlockFragmentActivity SherlockActivity => (SherlockFragmentActivity)Activity;
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual void OnPrepareOptionsMenu(IMenu menu) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
	}
}

namespace ActionBarSherlock.App
{
	// the names of an older version of the binding, for the same types
	public class SherlockFragmentActivity : Xamarin.ActionbarSherlockBinding.App.SherlockFragmentActivity { }
	public class SherlockFragment : Xamarin.ActionbarSherlockBinding.App.SherlockFragment { }
	public abstract class ActionBar : Xamarin.ActionbarSherlockBinding.App.ActionBar { ActionBar() : base(null) { } }
}
