/*
 * Lists the participants of the event being edited, one inflated cell each, with a cell for adding
 * more and a Next step to the summary. Deleting takes two taps: the cell's delete button slides
 * its details left to reveal a delete area, and tapping that area removes the participant from
 * EventDetail.Participants and hides the cell. CellThatIsShowingDelete remembers the last slid
 * cell so that at most one stays open. Inflater is kept from OnCreateView so cells can be built
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.Model;
using Zenriria.Core;
using Zenriria.AL;
using Zenriria.AL.Infrastructure;
using Zenriria.AL.Views;
using System.Net.NetworkInformation;

namespace Zenriria
{
	public class EventEditStepParticipants : EventEditStepBase
	{
		public TextView ParticipantHeaderTextView { get; set; }
		public LinearLayout AddParticipantLinearLayout { get; set; }
		private LinearLayout ParticipantListLinearLayout;
		private LayoutInflater Inflater;
		private RelativeLayout CellThatIsShowingDelete;

		public EventEditStepParticipants()
		{
			this.ShowNext = true;
			// Cancel is offered only when a new event is being created.
			if (EventEditStepBase.IsEditingExistingEvent)
				this.ShowCancel = false;
			else this.ShowCancel = true;
			this.ShowBack = true;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Stored before AddChosenParticipants, which inflates the cells through it.
			this.Inflater = inflater;
			View view = inflater.Inflate(Resource.Layout.event_edit_step_other, container, false);

			// Hide add template if we are editting
			if (EventEditStepBase.IsEditingExistingEvent)
				view.FindViewById<LinearLayout>(Resource.Id.templates).Visibility = ViewStates.Gone;

			this.ParticipantListLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.participant_list);
			this.ParticipantHeaderTextView = view.FindViewById<TextView>(Resource.Id.participant_header_textview);

			this.AddParticipantLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.participant_add);
			this.PrepareAddParticipantCell();
			this.AddChosenParticipants();
			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			this.UpdateParticipantCount();


		}

		private void PrepareAddParticipantCell()
		{

			this.AddParticipantLinearLayout.Click += AddParticipantLinearLayout_Click;
		}

		private void AddParticipantLinearLayout_Click(object sender, EventArgs e)
		{
			EventEditStepParticipantsNew fragment = new EventEditStepParticipantsNew();
			fragment.Account = this.Account;
			fragment.EventDetail = this.EventDetail;
			this.LoadFragment(fragment);
		}

		private void UpdateParticipantCount()
		{
			this.ParticipantHeaderTextView.Text = String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_detail_participant).ToUpper(), this.EventDetail.Participants.Count);

			// An empty participant list hides the list container; the header still shows the count
			// 0.
			if (this.EventDetail.Participants.Count == 0)
			{
				this.ParticipantListLinearLayout.Visibility = ViewStates.Gone;
				
			}
			else
			{
				this.ParticipantListLinearLayout.Visibility = ViewStates.Visible;
			}

		}

		private void AddChosenParticipants()
		{
			this.EventDetail.Participants.ForEach(x =>
			{
				this.AddParticipantCell(x);
			});
		}


		private void AddParticipantCell(Participant participant)
		{
			
			// Inflated with no parent; it is added to the list by AddView below.
			View participantCell = this.Inflater.Inflate(Resource.Layout.event_edit_step_participants_contact_item, null);
			participantCell.FindViewById<TextView>(Resource.Id.display_name).Text = participant.Name;
			participantCell.FindViewById<TextView>(Resource.Id.email).Text = participant.Emailaddress;

			// Contactfoto
			Android.Graphics.Bitmap contactImage = LocalContactsHelper.Instance.GetContactBitmap(participant.Emailaddress);
			// If no contact photo matches, the layout's default image stays.
			if (contactImage != null)
			{
				CircleDrawable drawable = new CircleDrawable(contactImage);
				participantCell.FindViewById<ImageView>(Resource.Id.image).SetImageDrawable(drawable);
			}

			this.ParticipantListLinearLayout.AddView(participantCell);
			// Pairs the participant with its cell so the delete handlers can reach both.
			KeyValuePair<Participant, View> newPair = new KeyValuePair<Participant, View>(participant, participantCell);

			participantCell.FindViewById<ImageButton>(Resource.Id.delete_button).Click += (sender, e) =>
			{
				this.DeleteContact(newPair);
			};
		}

		private void DeleteContact(KeyValuePair<Participant, View> participantAndCell)
		{
			var cellDetails = participantAndCell.Value.FindViewById<RelativeLayout>(Resource.Id.cell_details);
			// Each tap of the delete button toggles the slide; see ShowCellDeleteView.
			this.ShowCellDeleteView(cellDetails);
			participantAndCell.Value.FindViewById<RelativeLayout>(Resource.Id.cell_delete).Click += (sender, e) =>
			{
				// Ignores taps while the details are not slid away, so the delete area works only
				// when it is revealed.
				if (cellDetails.TranslationX == 0)
					return;
				this.EventDetail.Participants.Remove(participantAndCell.Key);
				// The cell is hidden, not removed from the layout, while the participant is
				// removed from the model.
				participantAndCell.Value.Visibility = ViewStates.Gone;

				this.UpdateParticipantCount();
				
			};
		}

		private void ShowCellDeleteView(RelativeLayout participantCell)
		{
			// Closes another cell that is still open before opening this one.
			if (this.CellThatIsShowingDelete != null && this.CellThatIsShowingDelete.TranslationX != 0 && participantCell != this.CellThatIsShowingDelete)
				this.HideCellDeleteView(this.CellThatIsShowingDelete);

			// A second tap on an open cell slides it back instead.
			if (participantCell.TranslationX != 0)
			{
				this.HideCellDeleteView(participantCell);
				return;
			}

			// Slides the details 100 dp left over 300 ms and turns the button half a turn.
			participantCell.Animate().TranslationXBy(-this.GetDensity(100)).SetDuration(300);
			participantCell.FindViewById<ImageButton>(Resource.Id.delete_button).Animate().RotationBy(-180).SetDuration(300);

			this.CellThatIsShowingDelete = participantCell;
		}

		private void HideCellDeleteView(RelativeLayout participantCell)
		{
			participantCell.Animate().TranslationX(0).SetDuration(300);
			participantCell.FindViewById<ImageButton>(Resource.Id.delete_button).Animate().Rotation(0).SetDuration(300);
		}

		private int GetDensity(int value)
		{
			// Converts dp to pixels and truncates: density 1.5 turns 100 into 150, and density
			// 2.625 turns 100 into 262.
			return (int)(this.Resources.DisplayMetrics.Density * value);
		}

		public override void NextClick()
		{
			EventEditStepSummary fragment = new EventEditStepSummary();
			fragment.EventDetail = this.EventDetail;
			this.LoadFragment(fragment);
		}

		public override string GetTitle()
		{
			return LanguageHelper.GetTranslation(this.Activity, Resource.String.event_detail_participant);
		}
	}
}
