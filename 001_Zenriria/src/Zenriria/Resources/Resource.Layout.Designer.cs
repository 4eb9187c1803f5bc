#pragma warning disable 1591

namespace Zenriria {
	
	
	/// <summary>Resource designer</summary>
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f090000
			public const int abs__max_action_buttons = 2131296256;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int abs__action_bar_home = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abs__action_bar_tab = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abs__action_bar_tab_bar_view = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abs__action_bar_title_item = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abs__action_menu_item_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abs__action_menu_layout = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abs__action_mode_bar = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abs__action_mode_close_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abs__activity_chooser_view = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abs__activity_chooser_view_list_item = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abs__list_menu_item_checkbox = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abs__list_menu_item_icon = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abs__list_menu_item_radio = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abs__popup_menu_item_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abs__screen_action_bar = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abs__screen_action_bar_overlay = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abs__screen_simple = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abs__screen_simple_overlay_action_mode = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abs__search_dropdown_item_icons_2line = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abs__search_view = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abs__simple_dropdown_hint = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int AccountEdit = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int AccountEmailAddressEdit = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int ActionBarAddressBookTitleView = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int ActionBarAddressBookTitleViewOption = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int ActionBarEventListTitleView = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int AddressBookEditContact = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int AddressBookEditGroup = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int AvailabilityEdit = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int AvailabilityViewPager = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int BlankListViewLayout = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int BlankRelativeLayout = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int BlankScrollingLinearLayout = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int CalendarEventDetailLayout = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int CalendarFeedFragment = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int CalendarLayout = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int CalTest = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int CancelEvent = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int CellEditText = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int CellSingleText = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int CellSubscriptionTypeCount = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int CustomDateTimePickerDialog = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int EditEventMessage = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int EventEditActivityLayout = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int EventEditAdd = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int EventEditAddContact = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int EventEditAddDate = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int EventEditAddLocations = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int EventEditAddLocationsSearch = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int EventEditAddNew = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int EventEditAddNewParticipant = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int EventEditCategories = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int EventEditDateCell = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int EventEditDates = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int EventEditExtraOptions = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int EventEditFinalSummary = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int EventEditGeneral = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int EventEditGeneralLayout = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int EventEditHeaderView = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int EventEditLocationCellLayout = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int EventEditLocations = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int EventEditMeetingType = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int EventEditParticipant = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int EventEditParticipantCell = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int EventEditParticipantContacts = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int EventEditParticipants = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int EventEditParticipantsContactCell = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int EventEditSingleActivityLayout = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int EventEditStepCategoryLayout = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int EventEditStepParticipantsOpenRegistration = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int EventEditSummary = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int EventEditSummaryHeader = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int EventEditSummaryListCell = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int EventListEvent = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int EventListHeader = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int ExtraEventMessage = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int GuestActivity = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int InformationLayout = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int layout1 = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int layout2 = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int ListViewAddressBookContact = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int ListViewAddressBookContactDevider = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int ListViewAdvertisement = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int ListViewCategory = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int ListViewCheckboxSingleRow = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int ListViewCheckboxTwoRow = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int ListViewDetailItem = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int ListViewDevider = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int ListViewEditItem = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int ListViewEditText = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int ListViewEventAvailabilityEvent = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int ListViewEventAvailabilitySubscription = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int ListViewEventCommonExtended = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int ListViewEventCommonTitle = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int ListViewEventDateAvailability = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int ListViewEventDateAvailabilityRemark = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int ListViewEventDateEvent = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int ListViewEventDateRegistration = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int ListViewEventDateSchedule = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int ListViewEventEditDate = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int ListViewEventEditDateDevider = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int ListViewEventEditDateStartAndEnd = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int ListViewEventEditDateStartAndEndDevider = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int ListViewEventEditLocation = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int ListViewEventLocationAvailability = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int ListViewEventLocationItem = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int ListViewEventLocationSet = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int ListViewEventMessage = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int ListViewEventSetDateRegistration = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int ListViewHeader = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int ListViewKeyValue = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int ListViewLocationAddress = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int ListViewLocationHeader = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int ListViewSetFinalDate = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int ListViewSetFinalLocation = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int ListViewSingleRow = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int location_adapter_item = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int LoggedInActivity = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int Login = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int LoginConfirmation = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int LoginConfirmationLayout = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int LoginInstructionsPage = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int LoginLayout = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int LoginWithEmailPage = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int menu_background_view = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int MenuItemRotateAnimation = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int MenuItemRotateView = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int SetAvailabilityLayout = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int ShareEventLayout = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int sherlock_spinner_dropdown_item = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int sherlock_spinner_item = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int SummaryDateAndLocationLayout = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int SummaryDetailLayout = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int SummaryHeaderLayout = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int SummaryParticipantsLayout = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int TabsAddressBook = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int TabsCalendar = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int TabsEvents = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int TabsSettings = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int TitleViewOption = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int drarofenendar = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int xxEventEditDates = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int xxEventEditDatesOther = 2130903182;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
			// aapt resource value: 0x7f03008f
			public const int CalendarFeed = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int Container = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int EventCalendar = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int EventEditActivities = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int EventEditLayout = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int EventEditMessage = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int EventEditStepContactListCell = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int EventEditStepContactListFragment = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int EventEditStepLocationsSearchFragment = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int EventEditStepType = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int EventExtraMessage = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int GenericScrollingView = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int GridViewItem4ImageText = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int Information = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int LayoutEditContactUserInfo = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int LayoutEditGroup = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int LoginActivity = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int LoginFragment = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int LoginPageElement = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int LoginView = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int LoginWithEmail = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int PersonAdapter = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int SingleTextCell = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int SingleTextView = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int SpinnerItem = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int SpinnerItemDetailSmall = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int Tab_Calendar = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int Tab_Events = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int Tab_Settings = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int dp_quickstart_step3 = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int even_edit_summary_layout = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int event_cancel_layout = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int event_category_item = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int event_edit_date_cell = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int event_edit_invite_contact_cell = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int event_edit_step_category = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int event_edit_step_other = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int event_edit_step_participants_contact_item = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int event_edit_text_cell = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int fragment_event_category = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int fragment_event_create_invite = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int fragment_event_edit_add_participant = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int fragment_event_edit_dates = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int login = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int loginconfirmation = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int widget_event_edit_summary_header = 2130903228;
			
		}
	}
}
#pragma warning restore 1591
