/*
 * Adds Remove and Cancel items to an Android context menu, in group 0 and order 0, with fixed ids
 * that a selection handler can match.
 */
using System;
using Android.Content;
using Android.Views;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;

namespace Zenriria.AL
{
	public class ContextMenuItemHelper
	{
		public const int _RemoveId = 1;
		public const int _CancelId = 2;
		/// <summary>
		/// Same value as the remove id.
		/// </summary>
		public const int DeleteActionKey = _RemoveId;

		public static IMenuItem CreateDelete(IContextMenu contextMenu)
		{
			return contextMenu.Add(0, _RemoveId, 0, Resource.String.Remove);
		}

		public static IMenuItem CreateCancel(IContextMenu contextMenu)
		{
			return contextMenu.Add(0, _CancelId, 0, Resource.String.Cancel);
		}
	}
}
