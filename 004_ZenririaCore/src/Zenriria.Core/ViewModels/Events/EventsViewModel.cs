/*
 * Drives the events overview screen. When the view is created, it loads the current user and
 * checks the app version, then fetches the event lists through RefreshAsync. Assigning Events
 * rebuilds the bindable Sections: organizer events (with an ad row for non-Plus users), then
 * invitations, then archived invitations or a button to reveal them. Row taps route to the manage,
 * organizer or participant screens. ShouldRefresh, set when creating or returning from an event,
 * triggers one reload on the next ViewAppeared. A messenger subscription, active between appearing
 * and disappearing, lets other code remove the ad row.
 */
using System;
using Zenriria.Core.Extensions;
using Zenriria.Core.Messages;
using Zenriria.Core.Models;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Ads;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Models.View.General;
using Zenriria.Core.Services;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.ViewModels.Event.Detail;
using Zenriria.Core.ViewModels.Event.Manage;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Plugin.LatestVersion;
using Shared.BL.Interfaces;
using Shared.Models.Enums;
using Shared.Models.Enums.Sort;
using Shared.Models.Event.Detail;
using Shared.Models.Event.List;
using Shared.Models.User;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.UI.Style.Button;
using Xamarin.Essentials;
using MvvmCross.ViewModels;
using Zenriria.Core.Models.View.Managed;
using Shared.Models.Request;
using MvvmCross.Logging;
using Shared.Models;

namespace Zenriria.Core.ViewModels.Events
{
	public class EventsViewModel : BaseViewModel
	{
		private readonly IEventsBL _eventsBL;
		private readonly IEventBL _eventBL;
		private readonly ILocalSettingsBL _localSettingsBL;
		private readonly IAccountBL _accountBL;
		private User _user;
		private bool _plusUser;
		private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _mvxSubscriptionToken;
		private IEnumerable<EventSection> _sections;
		private bool _showArchivedEvents;
		private Shared.Models.Event.List.Events _events;
		private bool _emptyStateVisible;
		private IMvxAsyncCommand _createEventCommand;
		/// <summary>
		/// Resolved from the IoC container when the field is initialized, so the container must
		/// already be set up before this view model is built.
		/// </summary>
		private IMvxMessenger _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
		
		public EventsViewModel(ILocalSettingsBL localSettingsBL, IEventsBL eventsBL, IEventBL eventBL, IAccountBL accountBL)
		{
			_localSettingsBL = localSettingsBL;
			_eventsBL = eventsBL;
			_eventBL = eventBL;
			_accountBL = accountBL;
		}
		
		public override bool IsRefreshEnabled()
		{
			return true;
		}

		public override string GetTitle()
		{
			return "Events".Localize();
		}

		/// <summary>
		/// Returns a single add button, placed on the right on iOS and as a floating action button
		/// on Android, bound to the cached CreateEventCommand.
		/// </summary>
		public override IList<MenuItem> GetMenuItems()
		{
			var items = new List<MenuItem>()
			{
				new MenuItem()
				{
					IOSPosition = IOSPosition.Right,
					AndroidPosition = AndroidPosition.FAB,
					Command = CreateEventCommand,
					Order = 0,
					Enabled = true,
					Icon = MenuItemIcon.Add
				}
			};

			return items;
		}

		public override void ViewCreated()
		{
			base.ViewCreated();

			TaskNotifier = SyterelNotifyTask.Create(async () =>
				{
					// The user is loaded before any refresh so that InitializeSections, which runs
					// when Events is assigned, can tell whether to insert the ad row.
					_user = await _accountBL.GetUser();

					try
					{
						if (await CrossLatestVersion.Current.IsUsingLatestVersion())
						{
							await RefreshAsync();
						}
						else
						{
							Mvx.IoCProvider.Resolve<IDialogService>().AlertFromTabViewController("AppUpdateTitle".Localize(),
								"AppUpdateMessage".Localize(AppInfo.Name),
								"Update".Localize(), "NotNow".Localize(),
								async (b) =>
								{
									if (!b)
									{
										await RefreshAsync();
										return;
									}
		
									if (DeviceInfo.Platform == DevicePlatform.iOS)
									{
										await CrossLatestVersion.Current.OpenAppInStore();
									}
									else
									{
										// On platforms other than iOS, the store is opened from
										// the main thread, and any failure there is ignored.
										MainThread.BeginInvokeOnMainThread(async () =>
										{
											try
											{
												await CrossLatestVersion.Current.OpenAppInStore();
											}
											catch (Exception)
											{
												//Do nothing
											}
										});
									}
								});
						}
					}
					catch (Exception e)
					{
						Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
						await RefreshAsync();
					}
				},
				HandleExceptionAsync);
		}

		private bool RemoveBanner { get; set; }

		public override async void ViewAppeared()
		{
			base.ViewAppeared();
			// Subscribes again on every appearance; ViewDisappearing removes the subscription
			// through the stored token.
			_mvxSubscriptionToken = _messenger.Subscribe<RemoveBannerOverviewMessageModel>(async (obj) =>
			{
				try
				{
					RemoveBanner = true;
					// Rebuilds sections with RemoveBanner set, and any exception from the rebuild
					// is swallowed.
					InitializeSections();
				}
				catch (Exception)
				{
					// Do nothing
				}
			});
			// The flag is consumed once: it is cleared before the reload so that later appearances
			// do not reload again.
			if (ShouldRefresh)
			{
				ShouldRefresh = false;
				TaskNotifier = SyterelNotifyTask.Create(async () => { await RefreshAsync(); },
					HandleExceptionAsync);
			}

			try
			{
				// Only on Android, the notification permission is requested when it is not yet
				// granted; errors are only written to the console.
				if (DeviceInfo.Platform == DevicePlatform.Android)
				{
					var notificationPermission = Mvx.IoCProvider.Resolve<INotificationPermission>();
					var status = await notificationPermission.CheckStatusAsync();
					if (status != PermissionStatus.Granted)
					{
						await notificationPermission.RequestAsync();
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}

		public override void ViewDisappearing()
		{
			base.ViewDisappearing();
			if (_mvxSubscriptionToken != null)
			{
				_messenger.Unsubscribe<RemoveBannerOverviewMessageModel>(_mvxSubscriptionToken);
			}
		}

		protected override async Task RefreshAsync()
		{
			Analyticsservice.LogEvent("events");
			await base.RefreshAsync();
			// Assigning through the Events setter also updates EmptyStateVisible and rebuilds
			// Sections.
			Events = await _eventsBL.GetEvents();
		}

		public IEnumerable<EventSection> Sections
		{
			get { return _sections; }
			set
			{
				_sections = value;
				RaisePropertyChanged(() => Sections);
			}
		}

		/// <summary>
		/// Picks each SizeBanner value with equal chance; a new Random is created on every call.
		/// </summary>
		private SizeBanner GetRandomBannerSize()
		{
			var values = Enum.GetValues(typeof(SizeBanner));
			var random = new Random();
			return (SizeBanner) values.GetValue(random.Next(values.Length));
		}

		public void InitializeSections()
		{
			var sections = new List<EventSection>();
			// A missing user counts as not Plus.
			_plusUser = _user?.AccountType.Equals(AccountType.Plus) == true;
			if (Events.HasOrganizerEvents)
			{
				sections.Add(GetSection("My_events".Localize(), Events.OrganizerEvents));
				if (!_plusUser)
				{
					if (!RemoveBanner)
					{
						// The ad goes at index min(count, 3): with 2 rows it is appended as the
						// third row, and with 5 rows it becomes the fourth of 6. With no rows, no
						// ad is inserted.
						var count = sections[0].Rows.Count;
						switch (count)
						{
							case 1:
								sections[0].Rows.Insert(1, new EventsOverviewAd
								{
									SizeBanner = GetRandomBannerSize()
								});
								break;
							case 2:
								sections[0].Rows.Insert(2, new EventsOverviewAd
								{
									SizeBanner = GetRandomBannerSize()
								});
								break;
							case 3:
								sections[0].Rows.Insert(3, new EventsOverviewAd
								{
									SizeBanner = GetRandomBannerSize()
								});
								break;
						}

						if (count > 3)
						{
							sections[0].Rows.Insert(3, new EventsOverviewAd
							{
								SizeBanner = GetRandomBannerSize()
							});
						}
					}

					// Clears the one-shot removal request, but only on this non-Plus,
					// has-organizer-events path.
					RemoveBanner = false;
				}
			}

			if (Events.HasInvitations)
			{
				sections.Add(GetSection("Invitations".Localize(), Events.Invitations));
			}

			if (Events.HasArchivedInvitations)
			{
				// Archived invitations are listed only after the user asks for them; until then
				// the section holds a single button that sets ShowArchivedEvents.
				sections.Add(ShowArchivedEvents ? GetSection("ArchivedInvitations".Localize(), Events.ArchivedInvitations) : GetShowArchivedEventsSection());
			}

			Sections = sections;
		}

		/// <summary>
		/// Builds the sort menu: title, date created, and a Cancel button that has no command.
		/// </summary>
		public IList<InteractionButtonModel> GetSortOptions()
		{
			var buttons = new List<InteractionButtonModel>();

			buttons.Add(new InteractionButtonModel()
			{
				Label = "SortByX".Localize("title".Localize()),
				Command = SortTitleCommand,
				Type = InteractionButtonType.Sort
			});

			buttons.Add(new InteractionButtonModel()
			{
				Label = "SortByX".Localize("DateCreated".Localize()),
				Command = SortDateCreatedCommand,
				Type = InteractionButtonType.Sort
			});

			buttons.Add(new InteractionButtonModel()
			{
				Label = "Cancel".Localize(),
				Type = InteractionButtonType.Cancel
			});

			return buttons;
		}

		/// <summary>
		/// Builds a new command on each get; it raises an options alert holding the sort buttons.
		/// </summary>
		public virtual IMvxCommand SettingsCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					Interaction.Raise(new InteractionAlertModel()
					{
						Type = InteractionAlertType.Options,
						Buttons = GetSortOptions()
					});
				});
			}
		}

		private EventSection GetSection(string title, IEnumerable<EventListItem> events)
		{
			var section = new EventSection()
			{
				Header = title,
				HasOptions = true,
				SettingsCommand = SettingsCommand
			};
			// Each row is bound to EventSelectedCommand, and the section header exposes the sort
			// options through SettingsCommand.
			section.Rows.AddRange(events.Select(x=>new EventListModel(x)
			{
				Command = EventSelectedCommand
			}));
			return section;
		}

		public EventSection GetShowArchivedEventsSection()
		{
			return new EventSection()
			{
				Rows =
				{
					new CenteredButtonRow()
					{
						Command = ShowArchivedEventsCommand,
						ButtonType = ButtonType.Default,
						CornerRadius = true,
						Text = "Show_archived_invitations".Localize()
					}
				}
			};
		}

		public bool ShowArchivedEvents
		{
			get { return _showArchivedEvents; }
			// Raises no change notification itself; the rebuilt Sections does.
			set
			{
				_showArchivedEvents = value;
				InitializeSections();
			}
		}

		public Shared.Models.Event.List.Events Events
		{
			get { return _events; }
			set
			{
				// SetProperty already notifies, and Events is raised again on the next line. Then
				// the empty state and Sections are derived from the new value.
				SetProperty(ref _events, value);
				RaisePropertyChanged(() => Events);
				EmptyStateVisible = !_events.HasEvents;
				InitializeSections();
			}
		}

		public bool EmptyStateVisible
		{
			get { return _emptyStateVisible; }
			set
			{
				_emptyStateVisible = value;
				RaisePropertyChanged(() => EmptyStateVisible);
			}
		}

		private bool ShouldRefresh { get; set; }

		public IMvxCommand<Row> EventSelectedCommand
		{
			get
			{
				// Ad rows are ignored. Every other row is treated as an EventListModel.
				return new MvxCommand<Row>(async (s) =>
				{
					if (s is EventsOverviewAd)
					{
						
					}
					else
					{
						var eventListModel = (EventListModel) s;
						if (eventListModel.IsOrganizer)
						{
							// Draft or unpublished events are fetched in full and reopened in the
							// manage flow. Other organizer events open the organizer detail
							// screen.
							if (eventListModel.Status == EventStatus.Draft ||
							    eventListModel.Status == EventStatus.Unpublished)
							{
								TaskNotifier = SyterelNotifyTask.Create(async () =>
								{
									var templateModel = await _eventBL.GetOrganizerEvent(eventListModel.EventListItem.OrganizerKey);
									await NavigateAsync<ManageEventStepCategoryViewModel, EventDetail>(templateModel);
								}, HandleExceptionAsync);
							}
							else
							{
								var result = await NavigateAsync<OrganizerEventViewModel, string, ShouldRefreshResult>(
									eventListModel.EventListItem.OrganizerKey);
								// The detail screen's result is kept in ShouldRefresh and applied
								// on the next ViewAppeared; a null result leaves the flag
								// unchanged.
								if (result != null)
								{
									ShouldRefresh = result.ShouldRefresh;
								}
							}
						}
						else if (eventListModel.IsParticipant)
						{
							await NavigateAsync<ParticipantEventViewModel, string>(
								eventListModel.EventListItem.ParticipantKey);
						}
					}
				});
			}
		}

		public IMvxCommand ShowArchivedEventsCommand
		{
			get { return new MvxCommand(() => ShowArchivedEvents = true); }
		}

		public IMvxCommand HideArchivedEventsCommand
		{
			get { return new MvxCommand(() => ShowArchivedEvents = false); }
		}

		public virtual IMvxAsyncCommand CreateEventCommand
		{
			get
			{
				// Created once and cached, unlike the other commands.
				return _createEventCommand ?? (_createEventCommand = new MvxAsyncCommand(async () =>
				{
					var eventDetail = await _eventBL.CreateEventTemplate();
					// Set before navigating so that the list reloads when this view appears again
					// after the create flow.
					ShouldRefresh = true;
					await NavigateAsync<ManageEventStepCategoryViewModel, EventDetail>(eventDetail);
				}));
			}
		}

		public virtual IMvxCommand SortTitleCommand
		{
			get { return new MvxCommand(() => { Sort(EventsSort.AlfabeticallyAZ); }); }
		}

		public virtual IMvxCommand SortDateCreatedCommand
		{
			get { return new MvxCommand(() => { Sort(EventsSort.DateCreatedNewestFirst); }); }
		}

		/// <summary>
		/// Saves the chosen order in local settings, sorts the current Events in place, and
		/// rebuilds the sections without fetching again.
		/// </summary>
		private void Sort(EventsSort sort)
		{
			_localSettingsBL.SetEventsSort(sort);
			Events.Sort(sort);
			InitializeSections();
		}

		public string NoEventsYetLabel
		{
			get { return "NoEventsYet".Localize(); }
		}

		public string CreateFirstEventLabel
		{
			get { return "CreateFirstEvent".Localize(); }
		}

		public string CreateEventLabel
		{
			get { return "CreateEvent".Localize(); }
		}

		public System.Drawing.Color Color
		{
			get { return "ffffff".ToColor(); }
		}

		public System.Drawing.Color ActivityColor
		{
			get { return "303030".ToColor(); }
		}
	}

	/// <summary>
	/// Immutable result that the organizer event screen returns to say whether the overview should
	/// reload.
	/// </summary>
	public class ShouldRefreshResult
	{
		public bool ShouldRefresh { get; }

		public ShouldRefreshResult(bool shouldRefresh)
		{
			ShouldRefresh = shouldRefresh;
		}
	}
}
