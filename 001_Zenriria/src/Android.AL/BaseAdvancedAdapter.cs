using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria.AL
{
	/// <summary>
	/// A row of an advanced list: the static method of the adapter that makes its view, the object it shows,
	/// and what a tap on it does.
	/// </summary>
	public class AdvancedAdapterCell
	{
		public int Id { get; set; }
		public bool IsEnabled { get; set; }
		public string Method { get; set; }
		public object Object { get; set; }

		public event ClickAdvancedCell Click;

		public void OnClick()
		{
			if (Click != null)
				Click(this);
		}
	}

	/// <summary>
	/// A list adapter whose rows are its Cells: each row's view comes from the adapter's static method named
	/// by the cell, called with (Activity, parent, the cell's Object).
	/// </summary>
	public abstract class BaseAdvancedAdapter : BaseAdapter
	{
		protected BaseAdvancedAdapter(Activity activity, SherlockFragment fragment)
		{
			Activity = activity;
			Fragment = fragment;
		}

		public Activity Activity { get; set; }
		public SherlockFragment Fragment { get; set; }
		public List<AdvancedAdapterCell> Cells { get; set; }

		public abstract void InitializeCells();

		public override int Count
		{
			get { return Cells == null ? 0 : Cells.Count; }
		}

		public override long GetItemId(int position)
		{
			return Cells[position].Id;
		}

		public override bool IsEnabled(int position)
		{
			return Cells[position].IsEnabled;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var cell = Cells[position];
			var method = GetType().GetMethod(cell.Method, BindingFlags.Public | BindingFlags.Static);
			return (View)method.Invoke(null, new object[] { Activity, parent, cell.Object });
		}
	}
}
