/*
 * Shows the event's categories as tappable rows inside an edit step and checks the row matching
 * the event's current category. The rows are loaded asynchronously after the view is inflated.
 * Each category then becomes an inflated cell, added to the layout and tracked in
 * CategoryCellList. Tapping a cell moves the checkmark to it, stores the category name in
 * EventDetail and closes the step.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Model;

namespace Zenriria
{
	public class EventEditStepCategory : EventEditStepBase
	{
		public EventCategories EventCategories { get; set; }
		public List<View> CategoryCellList { get; set; }

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// The navigation buttons are hidden because tapping a category cell closes the step by
			// itself.
			this.ShowNext = false;
			this.ShowCancel = false;
			this.ShowBack = false;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.event_edit_step_category, container, false);
			// CreateCategoryList is async void, so the view is returned before the categories
			// arrive and the rows are added to it later.
			this.CreateCategoryList(view);

			return view;
		}

		private async void CreateCategoryList(View view)
		{
			LinearLayout categoryListLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.category_list);
			this.CategoryCellList = new List<View>();

			await CategoryHelper.Instance.GetCategories(ScreenHelper.GetDensity(this.Activity));

			// After the await the fragment may have been detached, leaving Activity null, and the
			// categories may have failed to load; in either case no rows are built.
			if (this.Activity == null || DeviceManager.Instance.Categories == null)
				return;
			this.EventCategories = new EventCategories() { Categories = DeviceManager.Instance.Categories };
			
			this.EventCategories.Categories.ForEach(x =>
			{
				categoryListLinearLayout.AddView(this.GetCategoryCell(x));
			});
		}

		private View GetCategoryCell(EventCategory category)
		{
			View categoryCell = this.Activity.LayoutInflater.Inflate(Resource.Layout.event_category_item, null);
			categoryCell.SetBackgroundResource(Resource.Drawable.ic_list_background);

			// Image
			Android.Graphics.Bitmap categoryImage = CategoryHelper.Instance.GetCategoryImage(category.Name);
			categoryCell.FindViewById<ImageView>(Resource.Id.category_image).SetImageBitmap(categoryImage);

			// Naam
			int translationId = CategoryHelper.GetTranslation(category);
			categoryCell.FindViewById<TextView>(Resource.Id.category_name).Text = LanguageHelper.GetTranslation(this.Activity, translationId);

			// Oude text
			categoryCell.FindViewById<TextView>(Resource.Id.category_description).Visibility = ViewStates.Gone;

			// Selectie check
			ImageView categoryCheckImageView = categoryCell.FindViewById<ImageView>(Resource.Id.category_check);
			categoryCheckImageView.SetImageDrawable(this.Resources.GetDrawable(Resource.Drawable.ic_action_accept));
			// Names are lowercased before comparing, so a detail category of "Sport" checks the
			// cell named "sport".
			if (this.EventDetail.Category.ToLower() == category.Name.ToLower())
				categoryCheckImageView.Visibility = ViewStates.Visible;
			else categoryCheckImageView.Visibility = ViewStates.Gone;

			// Event
			categoryCell.Click += (sender, e) =>
			{
				// The selection is written to EventDetail before the fragment is removed, so the
				// previous step sees the new category.
				this.SetCellCheckMark(categoryCell, category);
				this.SherlockActivity.RemoveCurrentFragment();
			};

			this.CategoryCellList.Add(categoryCell);

			return categoryCell;
		}

		private void GetCategoryTranslation(EventCategory category)
		{
		}


		private void SetCellCheckMark(View cell, EventCategory category)
		{
			// Every check is hidden first, so only the tapped cell shows one.
			this.CategoryCellList.ForEach(x => x.FindViewById<ImageView>(Resource.Id.category_check).Visibility = ViewStates.Gone);
			cell.FindViewById<ImageView>(Resource.Id.category_check).Visibility = ViewStates.Visible;
			this.EventDetail.Category = category.Name;
		}

		public override void NextClick()
		{
			
		}

		public override string GetTitle()
		{
			return LanguageHelper.GetTranslation(this.Activity, Resource.String.templates_category_title);
		}
	}
}
