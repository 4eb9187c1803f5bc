#pragma warning disable 1591

namespace Zenriria
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int EventEditDatesHeaderTextView = 2131362012;
			
			public const int ParticipantEmailAddressTextView = 2131362195;
			
			public const int abs__action_bar = 2131361824;
			
			public const int abs__action_bar_container = 2131361823;
			
			public const int abs__action_bar_subtitle = 2131361809;
			
			public const int abs__action_bar_title = 2131361808;
			
			public const int abs__action_context_bar = 2131361825;
			
			public const int abs__action_menu_divider = 2131361794;
			
			public const int abs__action_menu_presenter = 2131361795;
			
			public const int abs__action_mode_bar = 2131361829;
			
			public const int abs__action_mode_bar_stub = 2131361828;
			
			public const int abs__action_mode_close_button = 2131361812;
			
			public const int abs__activity_chooser_view_content = 2131361813;
			
			public const int abs__checkbox = 2131361820;
			
			public const int abs__content = 2131361826;
			
			public const int abs__default_activity_button = 2131361816;
			
			public const int abs__expand_activities_button = 2131361814;
			
			public const int abs__home = 2131361792;
			
			public const int abs__icon = 2131361818;
			
			public const int abs__image = 2131361815;
			
			public const int abs__imageButton = 2131361810;
			
			public const int abs__list_item = 2131361817;
			
			public const int abs__progress_circular = 2131361796;
			
			public const int abs__progress_horizontal = 2131361797;
			
			public const int abs__radio = 2131361821;
			
			public const int abs__search_badge = 2131361832;
			
			public const int abs__search_bar = 2131361831;
			
			public const int abs__search_button = 2131361833;
			
			public const int abs__search_close_btn = 2131361838;
			
			public const int abs__search_edit_frame = 2131361834;
			
			public const int abs__search_go_btn = 2131361840;
			
			public const int abs__search_mag_icon = 2131361835;
			
			public const int abs__search_plate = 2131361836;
			
			public const int abs__search_src_text = 2131361837;
			
			public const int abs__search_voice_btn = 2131361841;
			
			public const int abs__shortcut = 2131361822;
			
			public const int abs__split_action_bar = 2131361827;
			
			public const int abs__submit_area = 2131361839;
			
			public const int abs__textButton = 2131361811;
			
			public const int abs__title = 2131361819;
			
			public const int abs__up = 2131361793;
			
			public const int accountEditNameEditText = 2131361842;
			
			public const int accountEmailAddressEditEmailAddressEditText = 2131361843;
			
			public const int actionBarAddressBookTitleViewOptionTextView = 2131361845;
			
			public const int actionBarAddressBookTitleViewSpinner = 2131361844;
			
			public const int activityImageView = 2131362069;
			
			public const int activitySelectEditText = 2131362170;
			
			public const int activitySelectRelativeLayout = 2131362067;
			
			public const int activitySelectTextView = 2131362068;
			
			public const int addLocationButton = 2131361976;
			
			public const int addLocationTextView = 2131362397;
			
			public const int addLocationsRelativeLayout = 2131361975;
			
			public const int addParticipantButtonRelativeLayout = 2131361991;
			
			public const int addParticipantImageButton = 2131361992;
			
			public const int addParticipantLinearLayout = 2131362184;
			
			public const int addressBookEditContactContactHeader = 2131361846;
			
			public const int addressBookEditContactEmailAddress = 2131361849;
			
			public const int addressBookEditContactGroupHeader = 2131361851;
			
			public const int addressBookEditContactName = 2131361848;
			
			public const int addressBookEditFormRelativeLayout = 2131361847;
			
			public const int addressBookEditGroupContactListView = 2131361858;
			
			public const int addressBookEditGroupContactsHeader = 2131361857;
			
			public const int addressBookEditGroupFormRelativeLayout = 2131361855;
			
			public const int addressBookEditGroupGroupHeader = 2131361854;
			
			public const int addressBookEditGroupName = 2131361856;
			
			public const int addressBookEditListView = 2131361852;
			
			public const int addressBookHeaderText = 2131361993;
			
			public const int addressBooksLinearLayout = 2131361994;
			
			public const int addressLocationTextView = 2131362395;
			
			public const int allDayCheckBox = 2131361967;
			
			public const int allDayEvent1RelativeView = 2131362489;
			
			public const int allDayEvent1TextView = 2131362490;
			
			public const int allDayEvent2RelativeView = 2131362491;
			
			public const int allDayEvent2TextView = 2131362492;
			
			public const int allDayGridRelativeLayout = 2131361897;
			
			public const int allDayRelativeLayout = 2131361894;
			
			public const int allDayTextRelativeLayout = 2131361895;
			
			public const int applicationContactsRelativeLayout = 2131361941;
			
			public const int applicationContactsTextView = 2131361942;
			
			public const int applicationGroupsRelativeLayout = 2131361944;
			
			public const int applicationGroupsTextView = 2131361945;
			
			public const int appointmentTypeRelativeLayout = 2131362071;
			
			public const int arrowImage = 2131362247;
			
			public const int availabilityEditListView = 2131361859;
			
			public const int availabilityRelativeLayout = 2131362261;
			
			public const int backDateImageView = 2131361886;
			
			public const int blankLayoutListLinearLayout = 2131361864;
			
			public const int blankLayoutListView = 2131361861;
			
			public const int blankRelativeLayout = 2131361862;
			
			public const int borderImageView = 2131361901;
			
			public const int bottomBorderImageView = 2131362388;
			
			public const int bullitButton1ImageView = 2131362449;
			
			public const int bullitButton2ImageView = 2131362450;
			
			public const int bullitButton3ImageView = 2131362451;
			
			public const int bullitButton4ImageView = 2131362452;
			
			public const int calendarDaysOfWeekRelativeLayout = 2131361890;
			
			public const int calendarFeedFragementRemoveDescriptionTextView = 2131361875;
			
			public const int calendarFeedFragementRemoveHeaderTextView = 2131361874;
			
			public const int calendarFeedFragementSubscribeButton = 2131361873;
			
			public const int calendarFeedFragementWhatIsDescriptionTextView = 2131361872;
			
			public const int calendarFeedFragementWhatIsHeaderTextView = 2131361871;
			
			public const int calendarGridRelativeLayout = 2131361902;
			
			public const int calendarHoursRelativeLayout = 2131361900;
			
			public const int calendarMainDateTextView = 2131361888;
			
			public const int calendarRelativeLayout = 2131361893;
			
			public const int calendarScrollView = 2131361898;
			
			public const int calendarSelectDurationLinearLayout = 2131361877;
			
			public const int calendarWeekDateRelativeLayout = 2131361885;
			
			public const int cancelEventDescriptionTextView = 2131361904;
			
			public const int cancelEventRemarkEditText = 2131361905;
			
			public const int categoryImageView = 2131362236;
			
			public const int categoryListLinearLayout = 2131362214;
			
			public const int cellSingleTextArrowNext = 2131361916;
			
			public const int cellSingleTextBottomBorder = 2131361917;
			
			public const int cellSingleTextCheckMark = 2131361915;
			
			public const int cellSingleTextDetailTextView = 2131361914;
			
			public const int cellSingleTextIndentedBottomBorder = 2131361918;
			
			public const int cellSingleTextTextView = 2131361913;
			
			public const int cellSingleTextTopBorder = 2131361912;
			
			public const int cellSubscriptionBottomBorder = 2131361924;
			
			public const int cellSubscriptionCountEditText = 2131361923;
			
			public const int cellSubscriptionTextRelativeLayout = 2131361920;
			
			public const int cellSubscriptionTextView = 2131361921;
			
			public const int cellSubscriptionTopBorder = 2131361919;
			
			public const int commentButton = 2131362483;
			
			public const int commentEditText = 2131362485;
			
			public const int contactCellBottomBorder = 2131362211;
			
			public const int contactCellCheckBox = 2131362205;
			
			public const int contactCellIndentedBottomBorder = 2131362210;
			
			public const int contactCellNextArrowImageView = 2131362209;
			
			public const int contactCellTopBorder = 2131362203;
			
			public const int contactEmailAddressTextView = 2131362207;
			
			public const int contactNameTextView = 2131362206;
			
			public const int contactPhotoImageView = 2131362204;
			
			public const int contactSelectedCheckMarkImageView = 2131362208;
			
			public const int copyLinkButton = 2131362500;
			
			public const int createContactRelativeLayout = 2131361935;
			
			public const int currentEventCounterTextView = 2131362486;
			
			public const int customDateTimePickerDialogDatePicker = 2131361925;
			
			public const int customDateTimePickerDialogTimePicker = 2131361926;
			
			public const int dateCellBaseBorderLineImageView = 2131362009;
			
			public const int dateCommentRelativeLayout = 2131361968;
			
			public const int dateCommentTextView = 2131361970;
			
			public const int dateDetailsLinearLayout = 2131362006;
			
			public const int dateDetailsRelativeLayout = 2131362003;
			
			public const int dateImageView = 2131362005;
			
			public const int dateTextView = 2131362007;
			
			public const int datesRelativeLayout = 2131361891;
			
			public const int torvalixContactsRelativeLayout = 2131361996;
			
			public const int zenririaAcceptImage = 2131362162;
			
			public const int zenririaContactstextView = 2131361997;
			
			public const int zenririaGroupsRelativeLayout = 2131361998;
			
			public const int zenririaGroupsTextView = 2131361999;
			
			public const int zenririaRelativeLayout = 2131362161;
			
			public const int dayCalendarScrollRelativeLayout = 2131362496;
			
			public const int dayOfEventTextView = 2131362475;
			
			public const int deleteDateImageButton = 2131362008;
			
			public const int deleteDateRelativeLayout = 2131362002;
			
			public const int deleteParticipantImageButton = 2131362196;
			
			public const int deleteParticipantRelativeLayout = 2131362190;
			
			public const int disableHome = 2131361802;
			
			public const int duration1_5TextView = 2131361881;
			
			public const int duration1hTextView = 2131361880;
			
			public const int duration2hTextView = 2131361882;
			
			public const int duration30mTextView = 2131361879;
			
			public const int durationDayTextView = 2131361883;
			
			public const int durationOtherTextView = 2131361884;
			
			public const int editEventMessageBodyEditText = 2131361927;
			
			public const int editItemCellBottomBorder = 2131362281;
			
			public const int editItemCellTopBorder = 2131362278;
			
			public const int editLocationAddress = 2131362157;
			
			public const int editLocationCellName = 2131362156;
			
			public const int editLocationDeleteButton = 2131362158;
			
			public const int editLocationHeader = 2131361971;
			
			public const int editLocationImageView = 2131362155;
			
			public const int editTextCellBottomIndentedBorder = 2131361910;
			
			public const int editTextCellCheckImageView = 2131361911;
			
			public const int editTextCellImageView = 2131361908;
			
			public const int editTextCellTextView = 2131361909;
			
			public const int editTextCellTopBorder = 2131361906;
			
			public const int edit_query = 2131361830;
			
			public const int emailAddressTextView = 2131361990;
			
			public const int emailLoginCloseImageView = 2131362462;
			
			public const int emailLoginFirstEditImageView = 2131362466;
			
			public const int emailLoginFirstEditText = 2131362465;
			
			public const int emailLoginFirstEditTextRelativeLayout = 2131362464;
			
			public const int emailLoginHavePasswordTextView = 2131362471;
			
			public const int emailLoginMainImage = 2131362463;
			
			public const int emailLoginScrollView = 2131362460;
			
			public const int emailLoginScrollViewChildRelativeLayout = 2131362461;
			
			public const int emailLoginSecondEditImageView = 2131362469;
			
			public const int emailLoginSecondEditText = 2131362468;
			
			public const int emailLoginSecondEditTextRelativeLayout = 2131362467;
			
			public const int emailLoginSignUpTextView = 2131362470;
			
			public const int emailRelativeLayout = 2131362504;
			
			public const int endDateRelativeLayout = 2131361955;
			
			public const int endDateTextView = 2131361958;
			
			public const int endEventDateTextView = 2131362495;
			
			public const int endRelativeLayout = 2131361954;
			
			public const int endTimeRelativeLayout = 2131361956;
			
			public const int endTimeTextView = 2131361960;
			
			public const int eventAddEditNewDatesContent = 2131361985;
			
			public const int eventAddEditNewDatesHeaderRelativeLayout = 2131361984;
			
			public const int eventAddEditNewHeaderViewRelativeLayout = 2131361983;
			
			public const int eventAddEditNewParticipantsContent = 2131361987;
			
			public const int eventAddEditNewParticipantsHeaderRelativeLayout = 2131361986;
			
			public const int eventDescriptionTextView = 2131362477;
			
			public const int eventDetailRelativeLayout = 2131362472;
			
			public const int eventDetailboxTitleTextView = 2131361867;
			
			public const int eventEditActivitiesRow1LinearLayout = 2131361929;
			
			public const int eventEditActivitiesRow2LinearLayout = 2131361930;
			
			public const int eventEditActivitiesRow3LinearLayout = 2131361931;
			
			public const int eventEditActivitiesRow4LinearLayout = 2131361932;
			
			public const int eventEditActivitiesRow5LinearLayout = 2131361933;
			
			public const int eventEditAddContactEmailAddressEditText = 2131361937;
			
			public const int eventEditAddContactNameEditText = 2131361936;
			
			public const int eventEditAddDateCell = 2131362013;
			
			public const int eventEditAddListView = 2131361934;
			
			public const int eventEditCategoriesGrid = 2131362001;
			
			public const int eventEditDatesAddDateHeaderRelativeLayout = 2131362011;
			
			public const int eventEditDatesAddDateTextView = 2131362015;
			
			public const int eventEditDatesAllDayTextView = 2131362536;
			
			public const int eventEditDatesDataLayout = 2131362539;
			
			public const int eventEditDatesDatesHeaderTextView = 2131362528;
			
			public const int eventEditDatesDatesLayout = 2131362540;
			
			public const int eventEditDatesDurationLayout = 2131362527;
			
			public const int eventEditDatesEndDateEditText = 2131362544;
			
			public const int eventEditDatesEndDateTableRow = 2131362543;
			
			public const int eventEditDatesEndTimeEditText = 2131362545;
			
			public const int eventEditDatesExamplesPartOne = 2131362529;
			
			public const int eventEditDatesExamplesPartTwo = 2131362538;
			
			public const int eventEditDatesExtraEditText = 2131362547;
			
			public const int eventEditDatesFifteenMinutesTextView = 2131362532;
			
			public const int eventEditDatesFiveMinutesTextView = 2131362530;
			
			public const int eventEditDatesHasEndDateCheckBox = 2131362546;
			
			public const int eventEditDatesLinearLayout = 2131362016;
			
			public const int eventEditDatesOneHourTextView = 2131362534;
			
			public const int eventEditDatesOtherTextView = 2131362537;
			
			public const int eventEditDatesStartDateEditText = 2131362541;
			
			public const int eventEditDatesStartTimeEditText = 2131362542;
			
			public const int eventEditDatesTenMinutesTextView = 2131362531;
			
			public const int eventEditDatesThirtyMinutesTextView = 2131362533;
			
			public const int eventEditDatesTwoHourTextView = 2131362535;
			
			public const int eventEditFirstPart = 2131362112;
			
			public const int eventEditGeneralDescriptionEditText = 2131362066;
			
			public const int eventEditGeneralLocationEditText = 2131362065;
			
			public const int eventEditGeneralOptionsLinearLayout = 2131362079;
			
			public const int eventEditGeneralOrganizerEmailAddressSpinner = 2131362078;
			
			public const int eventEditGeneralOrganizerNameEditText = 2131362077;
			
			public const int eventEditGeneralScrollView = 2131362061;
			
			public const int eventEditGeneralSelectTypeArrow = 2131362074;
			
			public const int eventEditGeneralTitleEditText = 2131362063;
			
			public const int eventEditHeaderCategoryImageView = 2131362115;
			
			public const int eventEditHeaderEventOptionsContinuousAvailabilityCheckBox = 2131362154;
			
			public const int eventEditHeaderEventOptionsContinuousAvailabilityRelativeLayout = 2131362151;
			
			public const int eventEditHeaderEventOptionsContinuousAvailabilityTextView = 2131362153;
			
			public const int eventEditHeaderEventOptionsHideParticipantsCheckBox = 2131362146;
			
			public const int eventEditHeaderEventOptionsHideParticipantsRelativeLayout = 2131362144;
			
			public const int eventEditHeaderEventOptionsHideParticipantsTextView = 2131362145;
			
			public const int eventEditHeaderEventOptionsNotificationRelativeLayout = 2131362140;
			
			public const int eventEditHeaderEventOptionsNotificationTextView = 2131362141;
			
			public const int eventEditHeaderEventOptionsNotificationsCheckBox = 2131362142;
			
			public const int eventEditHeaderEventOptionsRelativeLayout = 2131362139;
			
			public const int eventEditHeaderEventOptionsUseOpenRegistrationCheckBox = 2131362150;
			
			public const int eventEditHeaderEventOptionsUseOpenRegistrationRelativeLayout = 2131362148;
			
			public const int eventEditHeaderEventOptionsUseOpenRegistrationTextView = 2131362149;
			
			public const int eventEditHeaderOptionsSubscriptionMaxPerDateEditText = 2131362133;
			
			public const int eventEditHeaderOptionsSubscriptionMaxPerDateRelativeLayout = 2131362131;
			
			public const int eventEditHeaderOptionsSubscriptionMaxPerDateTextView = 2131362132;
			
			public const int eventEditHeaderOptionsSubscriptionMaxPerParticipantEditText = 2131362137;
			
			public const int eventEditHeaderOptionsSubscriptionMaxPerParticipantRelativeLayout = 2131362135;
			
			public const int eventEditHeaderOptionsSubscriptionMaxPerParticipantTextView = 2131362136;
			
			public const int eventEditHeaderOptionsSubscriptionRelativeLayout = 2131362129;
			
			public const int eventEditHeaderTypeRelativeLayout = 2131362126;
			
			public const int eventEditHeaderTypeTextView = 2131362127;
			
			public const int eventEditHeaderViewDescriptionEditText = 2131362120;
			
			public const int eventEditHeaderViewEventHeader = 2131362113;
			
			public const int eventEditHeaderViewLocationEditText = 2131362118;
			
			public const int eventEditHeaderViewOptionsHeader = 2131362125;
			
			public const int eventEditHeaderViewOptionsTwoHeader = 2131362138;
			
			public const int eventEditHeaderViewOrganizerEmailAddressSpinner = 2131362124;
			
			public const int eventEditHeaderViewOrganizerNameEditText = 2131362122;
			
			public const int eventEditHeaderViewTitleEditText = 2131362116;
			
			public const int eventEditHeaderViewTypeSpinner = 2131362128;
			
			public const int eventEditLocationsListView = 2131362160;
			
			public const int eventEditLocationsSearchView = 2131362159;
			
			public const int eventEditParticipantsLinearLayout = 2131362200;
			
			public const int eventEditParticipantsListView = 2131362202;
			
			public const int eventEditParticipantsSearchView = 2131362201;
			
			public const int eventEditStepParticipantsOpenRegistrationAction = 2131362221;
			
			public const int eventEditStepParticipantsOpenRegistrationActionLineOne = 2131362222;
			
			public const int eventEditStepParticipantsOpenRegistrationActionLineOneItemOne = 2131362223;
			
			public const int eventEditStepParticipantsOpenRegistrationActionLineOneItemTwo = 2131362224;
			
			public const int eventEditStepParticipantsOpenRegistrationActionLineTwo = 2131362225;
			
			public const int eventEditStepParticipantsOpenRegistrationActionLineTwoItemOne = 2131362226;
			
			public const int eventEditStepParticipantsOpenRegistrationActionLineTwoItemTwo = 2131362227;
			
			public const int eventEditStepParticipantsOpenRegistrationInvitesDescriptionTextView = 2131362220;
			
			public const int eventEditStepParticipantsOpenRegistrationInvitesSentTextView = 2131362215;
			
			public const int eventEditStepParticipantsOpenRegistrationSentInvitationsTextView = 2131362219;
			
			public const int eventEditStepParticipantsOpenRegistrationUrl = 2131362216;
			
			public const int eventEditStepParticipantsOpenRegistrationUrlButton = 2131362218;
			
			public const int eventEditStepParticipantsOpenRegistrationUrlTextView = 2131362217;
			
			public const int eventEditSummaryCategoryImageView = 2131362229;
			
			public const int eventEditSummaryDescriptionTextView = 2131362231;
			
			public const int eventEditSummaryListView = 2131362228;
			
			public const int eventEditSummaryTitleTextView = 2131362230;
			
			public const int eventListArrowImageView = 2131362239;
			
			public const int eventSelectRelativeLayout = 2131362075;
			
			public const int eventStatusTextView = 2131362238;
			
			public const int eventTitleTextView = 2131362237;
			
			public const int extraEventMessageBodyEditText = 2131362242;
			
			public const int extraEventMessageTypeSpinner = 2131362241;
			
			public const int extraOptionsEventTypeHeader = 2131362023;
			
			public const int extraOptionsHideParticipantsCheckBox = 2131362020;
			
			public const int extraOptionsMaxNumberHeader = 2131362033;
			
			public const int extraOptionsMaxNumberLinearLayout = 2131362032;
			
			public const int extraOptionsMessageAfterResponseCheckBox = 2131362018;
			
			public const int extraOptionsOpenRegistrationCheckBox = 2131362022;
			
			public const int extraOptionsPerDateCountEditText = 2131362036;
			
			public const int extraOptionsPerDateRelativeLayout = 2131362034;
			
			public const int extraOptionsPerDateTextView = 2131362035;
			
			public const int extraOptionsPerParticipantCountEditText = 2131362039;
			
			public const int extraOptionsPerParticipantTextView = 2131362038;
			
			public const int extraOptionsPerParticipantrelativeLayout = 2131362037;
			
			public const int extraOptionsRegistrationCheckMarkImageView = 2131362031;
			
			public const int extraOptionsRegistrationRelativeLayout = 2131362030;
			
			public const int extraOptionsScheduleCheckMarkImageView = 2131362029;
			
			public const int extraOptionsScheduleRelativeLayout = 2131362028;
			
			public const int extraOptionsSingleEventCheckMarkImageView = 2131362027;
			
			public const int extraOptionsSingleEventRelativeLayout = 2131362025;
			
			public const int facebookImageView = 2131362245;
			
			public const int facebookRelativeLayout = 2131362244;
			
			public const int facebookText = 2131362246;
			
			public const int forwardDateImageView = 2131361887;
			
			public const int fragment_container = 2131362243;
			
			public const int generalLayoutDescriptionEditText = 2131362102;
			
			public const int generalLayoutEmailImageView = 2131362107;
			
			public const int generalLayoutExtraOptionsLinearLayout = 2131362109;
			
			public const int generalLayoutHeaderTextView = 2131362103;
			
			public const int generalLayoutOptionsImageView = 2131362110;
			
			public const int generalLayoutOptionsTextView = 2131362111;
			
			public const int generalLayoutTitleEditText = 2131362101;
			
			public const int generalLayoutTitleImageView = 2131362100;
			
			public const int generalLayoutUserImageView = 2131362104;
			
			public const int generallayoutEmailSpinner = 2131362108;
			
			public const int generallayoutUserEditText = 2131362105;
			
			public const int hideParticipantsCheckBox = 2131362085;
			
			public const int hideParticipantsRelativeLayout = 2131362019;
			
			public const int hideParticipantsTextView = 2131362084;
			
			public const int homeAsUp = 2131361803;
			
			public const int hoursOfEventTextView = 2131362476;
			
			public const int imageBreak1 = 2131362062;
			
			public const int imageBreakEnd = 2131362099;
			
			public const int imageContainer = 2131362004;
			
			public const int imageView1 = 2131361850;
			
			public const int imageView10 = 2131361940;
			
			public const int imageView11 = 2131361943;
			
			public const int imageView1all = 2131361969;
			
			public const int imageView2 = 2131361853;
			
			public const int imageView2all = 2131361965;
			
			public const int imageView2end = 2131361963;
			
			public const int imageView3 = 2131361892;
			
			public const int imageView31 = 2131362169;
			
			public const int imageView32 = 2131362173;
			
			public const int imageView33 = 2131362076;
			
			public const int imageView34 = 2131362080;
			
			public const int imageView35 = 2131362083;
			
			public const int imageView36 = 2131362086;
			
			public const int imageView37 = 2131362091;
			
			public const int imageView38 = 2131362094;
			
			public const int imageView39 = 2131362096;
			
			public const int imageView3end = 2131361962;
			
			public const int imageView4 = 2131362000;
			
			public const int imageView40 = 2131362098;
			
			public const int imageView41 = 2131362064;
			
			public const int imageView5 = 2131361889;
			
			public const int imageView6 = 2131361896;
			
			public const int imageView7 = 2131361980;
			
			public const int imageView8 = 2131362070;
			
			public const int infoBoxLayerRelativeLayout = 2131361903;
			
			public const int lineBreak1 = 2131362117;
			
			public const int lineBreak11 = 2131362143;
			
			public const int lineBreak12 = 2131362147;
			
			public const int lineBreak13 = 2131362152;
			
			public const int lineBreak2 = 2131362119;
			
			public const int lineBreak3 = 2131362121;
			
			public const int lineBreak4 = 2131362123;
			
			public const int lineBreak8 = 2131362130;
			
			public const int lineBreak9 = 2131362134;
			
			public const int linearLayout1 = 2131361866;
			
			public const int linearLayout2 = 2131362010;
			
			public const int linearLayout3 = 2131362024;
			
			public const int linearLayout4 = 2131362026;
			
			public const int linearLayout5 = 2131362045;
			
			public const int linearLayout6 = 2131362106;
			
			public const int linearLayout9 = 2131361928;
			
			public const int listHeader = 2131361978;
			
			public const int listHeaderEditText = 2131362387;
			
			public const int listHeaderText = 2131362386;
			
			public const int listMode = 2131361799;
			
			public const int listViewAddressBookArrowRelativeLayout = 2131362266;
			
			public const int listViewAddressBookContactDevider = 2131362267;
			
			public const int listViewAddressBookContactEmailAddress = 2131362265;
			
			public const int listViewAddressBookContactName = 2131362264;
			
			public const int listViewAddressBookRelativeLayout = 2131362263;
			
			public const int listViewAdvertisementAdView = 2131362268;
			
			public const int listViewCategoryImage = 2131362269;
			
			public const int listViewCategoryName = 2131362270;
			
			public const int listViewCheckboxSingleRowCheckBox = 2131362271;
			
			public const int listViewCheckboxSingleRowTextView = 2131362272;
			
			public const int listViewCheckboxTwoRowCheckBox = 2131362273;
			
			public const int listViewCheckboxTwoRowTextViewBottom = 2131362275;
			
			public const int listViewCheckboxTwoRowTextViewTop = 2131362274;
			
			public const int listViewDetailItemImage = 2131362276;
			
			public const int listViewDetailItemTitle = 2131362277;
			
			public const int listViewEditItemImage = 2131362279;
			
			public const int listViewEditItemTitle = 2131362280;
			
			public const int listViewEditTextEditText = 2131362282;
			
			public const int listViewEventAvailabilityEventButtons = 2131362284;
			
			public const int listViewEventAvailabilityEventDate = 2131362283;
			
			public const int listViewEventAvailabilityEventNo = 2131362288;
			
			public const int listViewEventAvailabilityEventPreferNot = 2131362286;
			
			public const int listViewEventAvailabilityEventRemark = 2131362289;
			
			public const int listViewEventAvailabilityEventRemarkEditText = 2131362290;
			
			public const int listViewEventAvailabilityEventUnknown = 2131362287;
			
			public const int listViewEventAvailabilityEventYes = 2131362285;
			
			public const int listViewEventAvailabilitySubscriptionButtons = 2131362293;
			
			public const int listViewEventAvailabilitySubscriptionDate = 2131362292;
			
			public const int listViewEventAvailabilitySubscriptionRemark = 2131362296;
			
			public const int listViewEventAvailabilitySubscriptionRemarkEditText = 2131362297;
			
			public const int listViewEventAvailabilitySubscriptionUnknown = 2131362295;
			
			public const int listViewEventAvailabilitySubscriptionYes = 2131362294;
			
			public const int listViewEventCommonExtendedAddToCalendarText = 2131362306;
			
			public const int listViewEventCommonExtendedCategory = 2131362299;
			
			public const int listViewEventCommonExtendedDescription = 2131362318;
			
			public const int listViewEventCommonExtendedLocation = 2131362314;
			
			public const int listViewEventCommonExtendedLocationImage = 2131362313;
			
			public const int listViewEventCommonExtendedLocationPickedImage = 2131362309;
			
			public const int listViewEventCommonExtendedNavigation = 2131362315;
			
			public const int listViewEventCommonExtendedNavigationImage = 2131362316;
			
			public const int listViewEventCommonExtendedNavigationText = 2131362317;
			
			public const int listViewEventCommonExtendedOrganizer = 2131362302;
			
			public const int listViewEventCommonExtendedOrganizerImage = 2131362301;
			
			public const int listViewEventCommonExtendedPickedLocation = 2131362310;
			
			public const int listViewEventCommonExtendedPickedLocationAddress = 2131362311;
			
			public const int listViewEventCommonExtendedTitle = 2131362298;
			
			public const int listViewEventCommonLocationPickedRelativeLayout = 2131362308;
			
			public const int listViewEventCommonLocationRelativeLayout = 2131362312;
			
			public const int listViewEventCommonOrganizerRelativeLayout = 2131362300;
			
			public const int listViewEventCommonPickedIcon = 2131362304;
			
			public const int listViewEventCommonPickedLinearLayout = 2131362307;
			
			public const int listViewEventCommonPickedRelativeLayout = 2131362303;
			
			public const int listViewEventCommonPickedValueTextView = 2131362305;
			
			public const int listViewEventCommonTitleTitle = 2131362319;
			
			public const int listViewEventDateAvailabilityImage = 2131362320;
			
			public const int listViewEventDateAvailabilityName = 2131362321;
			
			public const int listViewEventDateAvailabilityRemarkImage = 2131362322;
			
			public const int listViewEventDateAvailabilityRemarkName = 2131362323;
			
			public const int listViewEventDateAvailabilityRemarkRemark = 2131362324;
			
			public const int listViewEventDateEventArrowImageView = 2131362334;
			
			public const int listViewEventDateEventDate = 2131362326;
			
			public const int listViewEventDateEventDateExtra = 2131362327;
			
			public const int listViewEventDateEventNo = 2131362332;
			
			public const int listViewEventDateEventPercentage = 2131362333;
			
			public const int listViewEventDateEventProgress = 2131362328;
			
			public const int listViewEventDateEventRatherNot = 2131362330;
			
			public const int listViewEventDateEventRelativeLayout = 2131362325;
			
			public const int listViewEventDateEventUnknown = 2131362331;
			
			public const int listViewEventDateEventYes = 2131362329;
			
			public const int listViewEventDateRegistrationArrowImageView = 2131362339;
			
			public const int listViewEventDateRegistrationDate = 2131362336;
			
			public const int listViewEventDateRegistrationDateExtra = 2131362337;
			
			public const int listViewEventDateRegistrationRelativeLayout = 2131362335;
			
			public const int listViewEventDateRegistrationText = 2131362338;
			
			public const int listViewEventDateScheduleArrowImageView = 2131362350;
			
			public const int listViewEventDateScheduleDate = 2131362341;
			
			public const int listViewEventDateScheduleDateExtra = 2131362342;
			
			public const int listViewEventDateScheduleNo = 2131362348;
			
			public const int listViewEventDateSchedulePercentage = 2131362349;
			
			public const int listViewEventDateSchedulePlanned = 2131362344;
			
			public const int listViewEventDateScheduleProgress = 2131362343;
			
			public const int listViewEventDateScheduleRatherNot = 2131362346;
			
			public const int listViewEventDateScheduleRelativeLayout = 2131362340;
			
			public const int listViewEventDateScheduleUnknown = 2131362347;
			
			public const int listViewEventDateScheduleYes = 2131362345;
			
			public const int listViewEventEditDateDevider = 2131362353;
			
			public const int listViewEventEditDateStartAndEndDevider = 2131362356;
			
			public const int listViewEventEditDateStartAndEndEndDateTextView = 2131362355;
			
			public const int listViewEventEditDateStartAndEndStartDateTextView = 2131362354;
			
			public const int listViewEventEditDateStartDateRemarkTextView = 2131362352;
			
			public const int listViewEventEditDateStartDateTextView = 2131362351;
			
			public const int listViewEventEditLocationAddress = 2131362358;
			
			public const int listViewEventEditLocationName = 2131362357;
			
			public const int listViewEventLocationArrowImageView = 2131362369;
			
			public const int listViewEventLocationAvailabilityAddress = 2131362360;
			
			public const int listViewEventLocationAvailabilityButtons = 2131362361;
			
			public const int listViewEventLocationAvailabilityButtonsRemark = 2131362363;
			
			public const int listViewEventLocationAvailabilityButtonsVote = 2131362362;
			
			public const int listViewEventLocationAvailabilityName = 2131362359;
			
			public const int listViewEventLocationItemLocationAddress = 2131362366;
			
			public const int listViewEventLocationItemLocationName = 2131362365;
			
			public const int listViewEventLocationItemLocationProgress = 2131362367;
			
			public const int listViewEventLocationItemLocationVotes = 2131362368;
			
			public const int listViewEventLocationRelativeLayout = 2131362364;
			
			public const int listViewEventLocationSetDetailRelativeLayout = 2131362372;
			
			public const int listViewEventLocationSetPickButton = 2131362371;
			
			public const int listViewEventLocationSetPickButtonRelativeLayout = 2131362370;
			
			public const int listViewEventMessageArrowImageView = 2131362378;
			
			public const int listViewEventMessageBody = 2131362377;
			
			public const int listViewEventMessageDate = 2131362376;
			
			public const int listViewEventMessageName = 2131362375;
			
			public const int listViewEventMessageRelativeLayout = 2131362374;
			
			public const int listViewEventSetDateRegistrationButtons = 2131362379;
			
			public const int listViewEventSetDateRegistrationButtonsYes = 2131362380;
			
			public const int listViewEventSetDateRegistrationNameTextView = 2131362381;
			
			public const int listViewEventSetDateRegistrationRemarkTextView = 2131362382;
			
			public const int listViewHeaderPositioningRelativeLayout = 2131362384;
			
			public const int listViewHeaderTextRelativeLayout = 2131362385;
			
			public const int listViewKeyValueArrow = 2131362393;
			
			public const int listViewKeyValueArrowRelativeLayout = 2131362391;
			
			public const int listViewKeyValueKeyTextView = 2131362390;
			
			public const int listViewKeyValueRelativeLayout = 2131362389;
			
			public const int listViewKeyValueValueTextView = 2131362392;
			
			public const int listViewSetFinalDateArrow = 2131362408;
			
			public const int listViewSetFinalDateButton = 2131362400;
			
			public const int listViewSetFinalDateButtonRelativeLayout = 2131362399;
			
			public const int listViewSetFinalDateDate = 2131362401;
			
			public const int listViewSetFinalDateNo = 2131362406;
			
			public const int listViewSetFinalDatePercentage = 2131362407;
			
			public const int listViewSetFinalDateProgress = 2131362402;
			
			public const int listViewSetFinalDateRatherNot = 2131362404;
			
			public const int listViewSetFinalDateResponses = 2131362409;
			
			public const int listViewSetFinalDateUnknown = 2131362405;
			
			public const int listViewSetFinalDateYes = 2131362403;
			
			public const int listViewSetFinalLocastionResponses = 2131362373;
			
			public const int listViewSingleRowArrowRelativeLayout = 2131362412;
			
			public const int listViewSingleRowRelativeLayout = 2131362410;
			
			public const int listViewSingleRowTextView = 2131362411;
			
			public const int ll_banner = 2131362416;
			
			public const int ll_googleplay = 2131362418;
			
			public const int ll_text = 2131362417;
			
			public const int localContactsRelativeLayout = 2131361939;
			
			public const int locationAdapterItemAddress = 2131362415;
			
			public const int locationAdapterItemImageView = 2131362413;
			
			public const int locationAdapterItemName = 2131362414;
			
			public const int locationAddressEditText = 2131361974;
			
			public const int locationEditText = 2131361973;
			
			public const int locationListView = 2131361979;
			
			public const int locationSearchEditText = 2131361981;
			
			public const int locationSearchListView = 2131361982;
			
			public const int locationsHeaderrelativeLayout = 2131361977;
			
			public const int locationsHeadertextView = 2131362398;
			
			public const int loginChangeEmailTextView = 2131362443;
			
			public const int loginCheckInboxTextView = 2131362439;
			
			public const int loginConfirmationAgainButton = 2131362437;
			
			public const int loginConfirmationAgainTextView = 2131362436;
			
			public const int loginConfirmationContinueButton = 2131362435;
			
			public const int loginConfirmationImage = 2131362438;
			
			public const int loginConfirmationLogoImageView = 2131362426;
			
			public const int loginConfirmationMailSentToTextView = 2131362427;
			
			public const int loginConfirmationMailTextView = 2131362428;
			
			public const int loginConfirmationStep1DescriptionNumberTextView = 2131362430;
			
			public const int loginConfirmationStep1DescriptionRelativeLayout = 2131362429;
			
			public const int loginConfirmationStep1DescriptionTextTextView = 2131362431;
			
			public const int loginConfirmationStep2DescriptionNumberTextView = 2131362433;
			
			public const int loginConfirmationStep2DescriptionRelativeLayout = 2131362432;
			
			public const int loginConfirmationStep2DescriptionTextTextView = 2131362434;
			
			public const int loginConfirmedAddressTextView = 2131362441;
			
			public const int loginDescriptionTextView = 2131362421;
			
			public const int loginEmailAddressEditText = 2131362423;
			
			public const int loginEmailAddressTextView = 2131362422;
			
			public const int loginEmailButtonRelativeLayout = 2131362453;
			
			public const int loginEmailSentToTextView = 2131362440;
			
			public const int loginFaceBookButtonRelativeLayout = 2131362457;
			
			public const int loginFacebookButton = 2131362425;
			
			public const int loginGoogleButtonRelativeLayout = 2131362455;
			
			public const int loginInstructionDescriptionTextView = 2131362446;
			
			public const int loginInstructionImageView = 2131362444;
			
			public const int loginInstructionTitleTextView = 2131362445;
			
			public const int loginLayoutButtonsLinearLayout = 2131362448;
			
			public const int loginLogoImageView = 2131362419;
			
			public const int loginNextStepButton = 2131362424;
			
			public const int loginSendEmailAgainTextView = 2131362442;
			
			public const int loginStripImageView = 2131362420;
			
			public const int loginViewPagerRelativeLayout = 2131362447;
			
			public const int loginWithEmailFrameLayout = 2131362459;
			
			public const int loginWithEmailTextView = 2131362454;
			
			public const int loginWithFacebookTextView = 2131362458;
			
			public const int loginWithGoogleTextView = 2131362456;
			
			public const int mailUsRelativeLayout = 2131362250;
			
			public const int mailView = 2131362251;
			
			public const int maxNumberOfEntriesHeaderTextView = 2131362167;
			
			public const int maxPerDateEditText = 2131362178;
			
			public const int maxPerDateEditTextxx = 2131362172;
			
			public const int maxPerParticipantEdittext = 2131362181;
			
			public const int maxPerParticipantEdittextxx = 2131362175;
			
			public const int myEventsTextView = 2131362240;
			
			public const int nameAndEmailLinearLayout = 2131361988;
			
			public const int nameLocationTextView = 2131362394;
			
			public const int nameTextView = 2131361989;
			
			public const int nextDateButton = 2131362474;
			
			public const int noButton = 2131362482;
			
			public const int normal = 2131361800;
			
			public const int notificationByRepliesCheckBox = 2131362082;
			
			public const int notificationByRepliesTextView = 2131362081;
			
			public const int openRegistrationCheckBox = 2131362089;
			
			public const int openRegistrationRelativelayout = 2131362021;
			
			public const int openRegistrationTextView = 2131362088;
			
			public const int othersRelativeLayout = 2131362505;
			
			public const int pager = 2131361860;
			
			public const int parentRelativeLayout = 2131361876;
			
			public const int participantCellBaseBorderLineImageView = 2131362197;
			
			public const int participantContactsListView = 2131362199;
			
			public const int participantContactsSearchView = 2131362198;
			
			public const int participantDetailsLinearLayout = 2131362193;
			
			public const int participantDetailsRelativeLayout = 2131362191;
			
			public const int participantImageView = 2131362192;
			
			public const int participantListLinearLayout = 2131362185;
			
			public const int participantNameTextView = 2131362194;
			
			public const int participantsChangeAvailabilityCheckBox = 2131362093;
			
			public const int participantsChangeAvailabilityRelativeLayout = 2131362090;
			
			public const int participantsChangeAvailabilityTextView = 2131362092;
			
			public const int participantsHeaderTextView = 2131362183;
			
			public const int perDateEditText = 2131362171;
			
			public const int perParticipantEventEditText = 2131362174;
			
			public const int perParticipantRelativeLayout = 2131362179;
			
			public const int perdateRelativeLayout = 2131362177;
			
			public const int plusSignImageView = 2131362014;
			
			public const int preferNotButton = 2131362480;
			
			public const int prevDateButton = 2131362473;
			
			public const int rateAppRelativeLayout = 2131362255;
			
			public const int rateUsImageView = 2131362256;
			
			public const int rateUsText = 2131362257;
			
			public const int registrationAcceptImage = 2131362164;
			
			public const int registrationOptionsLinearLayout = 2131362176;
			
			public const int registrationRelativeLayout = 2131362163;
			
			public const int relativeLayout = 2131362396;
			
			public const int relativeLayout1 = 2131361865;
			
			public const int relativeLayout10 = 2131362478;
			
			public const int relativeLayout2 = 2131361907;
			
			public const int relativeLayout3 = 2131361957;
			
			public const int relativeLayout4 = 2131361922;
			
			public const int relativeLayout5 = 2131361951;
			
			public const int relativeLayout6 = 2131361959;
			
			public const int relativeLayout7 = 2131362087;
			
			public const int relativeLayoutCOMMENTBOX = 2131362484;
			
			public const int scrollView1 = 2131361863;
			
			public const int scrollViewChildRelativeLayout = 2131361899;
			
			public const int searchLocationRelativeLayout = 2131361972;
			
			public const int selectContactsRelativeLayout = 2131361938;
			
			public const int seperationLineImageView = 2131362487;
			
			public const int setLocationRelativeLayout = 2131362291;
			
			public const int shareEventOthersTextView = 2131362506;
			
			public const int shareLinkTextView = 2131362499;
			
			public const int shareOptionsVertLinearLayout = 2131362186;
			
			public const int shareTextViewDescription = 2131362501;
			
			public const int shareTopView = 2131362498;
			
			public const int showCustom = 2131361804;
			
			public const int showHome = 2131361805;
			
			public const int showMessageRelativeLayout = 2131362017;
			
			public const int showOptionsLinearLayout = 2131362095;
			
			public const int showOptionsTextView = 2131362097;
			
			public const int showTitle = 2131361806;
			
			public const int singleActivityImageView = 2131362212;
			
			public const int singleActivityTextview = 2131362213;
			
			public const int smsLinearLayout = 2131362188;
			
			public const int smsRelativeLayout = 2131362502;
			
			public const int specifyEndRelativeLayout = 2131361964;
			
			public const int splitDateLinearLayout = 2131362493;
			
			public const int startDateRelativeLayout = 2131361947;
			
			public const int startDateTextView = 2131361950;
			
			public const int startEventDateTextView = 2131362494;
			
			public const int startRelativeLayout = 2131361946;
			
			public const int startTimeRelativeLayout = 2131361948;
			
			public const int startTimeTextView = 2131361952;
			
			public const int subscriptionAcceptImage = 2131362166;
			
			public const int subscriptionOptionsRelativeLayout = 2131362168;
			
			public const int subsriptionRelativeLayout = 2131362165;
			
			public const int summaryAppointmentCellLinearLayout = 2131362043;
			
			public const int summaryAppointmentDescriptionTextView = 2131362047;
			
			public const int summaryAppointmentEditImageView = 2131362042;
			
			public const int summaryAppointmentHeaderRelativeLayout = 2131362040;
			
			public const int summaryAppointmentHeaderTextView = 2131362041;
			
			public const int summaryAppointmentImageView = 2131362044;
			
			public const int summaryAppointmentTitleTextView = 2131362046;
			
			public const int summaryDateLocCalDateTextView = 2131362508;
			
			public const int summaryDateLocDescripTextView = 2131362510;
			
			public const int summaryDateLocImageView = 2131362507;
			
			public const int summaryDateLocTitleTextView = 2131362509;
			
			public const int summaryDatesEditTextView = 2131362050;
			
			public const int summaryDatesHeaderRelativeLayout = 2131362048;
			
			public const int summaryDatesHeaderTextView = 2131362049;
			
			public const int summaryDatesListLinearLayout = 2131362051;
			
			public const int summaryDeleteConceptRelativeLayout = 2131362060;
			
			public const int summaryDetailDescriptionTextView = 2131362513;
			
			public const int summaryDetailImageView = 2131362511;
			
			public const int summaryDetailTitleTextView = 2131362512;
			
			public const int summaryHeaderEditRelativeLayout = 2131362515;
			
			public const int summaryHeaderEditTextView = 2131362516;
			
			public const int summaryHeaderTextView = 2131362514;
			
			public const int summaryListCellDetailTextView = 2131362234;
			
			public const int summaryListCellEndImage = 2131362235;
			
			public const int summaryListCellImageView = 2131362232;
			
			public const int summaryListCellMainTextView = 2131362233;
			
			public const int summaryLocationEditTextView = 2131362058;
			
			public const int summaryLocationsHeaderRelativeLayout = 2131362056;
			
			public const int summaryLocationsHeaderTextView = 2131362057;
			
			public const int summaryLocationsListLinearLayout = 2131362059;
			
			public const int summaryParticipantEmailTextView = 2131362519;
			
			public const int summaryParticipantHeaderRelativeLayout = 2131362052;
			
			public const int summaryParticipantImageView = 2131362517;
			
			public const int summaryParticipantNameTextView = 2131362518;
			
			public const int summaryParticipantsEditTextView = 2131362054;
			
			public const int summaryParticipantsHeaderTextView = 2131362053;
			
			public const int summaryParticipantsListLinearLayout = 2131362055;
			
			public const int tabMode = 2131361801;
			
			public const int tab_icon = 2131362520;
			
			public const int tabsAddressBookTitle = 2131362521;
			
			public const int tabsCalendarTitle = 2131362522;
			
			public const int tabsEventsTitle = 2131362523;
			
			public const int tabsSettingsTitle = 2131362524;
			
			public const int textView1 = 2131361995;
			
			public const int textView10 = 2131361878;
			
			public const int textView10time = 2131361961;
			
			public const int textView15 = 2131361966;
			
			public const int textView2 = 2131361868;
			
			public const int textView3 = 2131361869;
			
			public const int textView4 = 2131361870;
			
			public const int textView5 = 2131361949;
			
			public const int textView5time = 2131361953;
			
			public const int textView6 = 2131362180;
			
			public const int textViewTopMessage = 2131362497;
			
			public const int titleRelativeLayout = 2131362114;
			
			public const int titleViewOptionTextView = 2131362525;
			
			public const int topBorderImageView = 2131362383;
			
			public const int twitterImage = 2131362249;
			
			public const int twitterLinearLayout = 2131362187;
			
			public const int twitterRelativeLayout = 2131362248;
			
			public const int typeEventEditText = 2131362072;
			
			public const int typeEventSelectedEditText = 2131362073;
			
			public const int unknownButton = 2131362481;
			
			public const int useLogo = 2131361807;
			
			public const int viewContainerLinearLayout = 2131362182;
			
			public const int viewPager = 2131362262;
			
			public const int websiteImageView = 2131362253;
			
			public const int websiteRelativeLayout = 2131362252;
			
			public const int websiteText = 2131362254;
			
			public const int draroFenendarRelativeLayout = 2131362258;
			
			public const int drarofenImageView = 2131362259;
			
			public const int drarofenTextText = 2131362260;
			
			public const int drarofenendarDaysContentLinearLayout = 2131362526;
			
			public const int whatsappLinearLayout = 2131362189;
			
			public const int whatsappRelativeLayout = 2131362503;
			
			public const int wholeDayEventLayout = 2131362488;
			
			public const int wrap_content = 2131361798;
			
			public const int yesButton = 2131362479;
			public const int AddDateImage = 2131362548;
			
			public const int AddedParticipantsTextView = 2131362549;
			
			public const int AllDayGridRelativeLayout = 2131362550;
			
			public const int AllDayRelativeLayout = 2131362551;
			
			public const int AllDayTextRelativeLayout = 2131362552;
			
			public const int BlankLayoutListLinearLayout = 2131362553;
			
			public const int BlankScrollingLinearLayout = 2131362554;
			
			public const int BodyEditText = 2131362555;
			
			public const int CalendarAllDayRelativeLayout = 2131362556;
			
			public const int CalendarDaysOfWeekRelativeLayout = 2131362557;
			
			public const int CalendarGridRelativeLayout = 2131362558;
			
			public const int CalendarHoursRelativeLayout = 2131362559;
			
			public const int CalendarScrollView = 2131362560;
			
			public const int CalendarWeekDateRelativeLayout = 2131362561;
			
			public const int CategoryGridLayout = 2131362562;
			
			public const int CheckImage = 2131362563;
			
			public const int ContactEmailTextView = 2131362564;
			
			public const int ContactNameTextView = 2131362565;
			
			public const int ContactsImageView = 2131362566;
			
			public const int ContactsListView = 2131362567;
			
			public const int ContactsSearchView = 2131362568;
			
			public const int DateCellDetailsLinearLayout = 2131362569;
			
			public const int DateLabelTextView = 2131362570;
			
			public const int DatesHeaderTextView = 2131362571;
			
			public const int DatesLabelTextView = 2131362572;
			
			public const int DatesRelativeLayout = 2131362573;
			
			public const int DeleteButton = 2131362574;
			
			public const int DraroFenendarRelativeLayout = 2131362575;
			
			public const int Duration1HalfTextView = 2131362576;
			
			public const int Duration1hTextView = 2131362577;
			
			public const int Duration2hTextView = 2131362578;
			
			public const int Duration30mTextView = 2131362579;
			
			public const int DurationDayTextView = 2131362580;
			
			public const int DurationLinearLayout = 2131362581;
			
			public const int DurationOtherTextView = 2131362582;
			
			public const int EditContactEmailAddressEditText = 2131362583;
			
			public const int EditContactGroupsContainer = 2131362584;
			
			public const int EditContactListView = 2131362585;
			
			public const int EditContactNameContainer = 2131362586;
			
			public const int EditContactNameEditText = 2131362587;
			
			public const int EditGroupGroupNameContainer = 2131362588;
			
			public const int EditGroupListView = 2131362589;
			
			public const int EditGroupNameEditText = 2131362590;
			
			public const int EditGroupSelectContactsContainer = 2131362591;
			
			public const int EmailAddressEditText = 2131362592;
			
			public const int EmailRelativeLayout = 2131362593;
			
			public const int EventEditDateCellDeleteImageButton = 2131362594;
			
			public const int EventEditDateCellDetails = 2131362595;
			
			public const int EventEditDateCellMonth = 2131362596;
			
			public const int EventEditDatesLinearLayout = 2131362597;
			
			public const int FacebookRelativeLayout = 2131362598;
			
			public const int InfoBoxLayerRelativeLayout = 2131362599;
			
			public const int InvitationsSentTextView = 2131362600;
			
			public const int LeftArrowImageButton = 2131362601;
			
			public const int LoginPageElementView_Desc_Textview = 2131362602;
			
			public const int LoginPageElementView_Imageview = 2131362603;
			
			public const int LoginPageElementView_Title_Textview = 2131362604;
			
			public const int LoginView_ViewPagerContainer = 2131362605;
			
			public const int Login_Bullet1 = 2131362606;
			
			public const int Login_Bullet2 = 2131362607;
			
			public const int Login_Bullet3 = 2131362608;
			
			public const int Login_Bullet4 = 2131362609;
			
			public const int Login_submittext = 2131362610;
			
			public const int MailUsRelativeLayout = 2131362611;
			
			public const int MainDateTextView = 2131362612;
			
			public const int MainListView = 2131362613;
			
			public const int NameEditText = 2131362614;
			
			public const int OpenRegistrationCopyButton = 2131362615;
			
			public const int OpenRegistrationUrl = 2131362616;
			
			public const int OtherRelativeLayout = 2131362617;
			
			public const int OtherTextView = 2131362618;
			
			public const int ParentRelativeLayout = 2131362619;
			
			public const int ParticipantAddToList = 2131362620;
			
			public const int ParticipantEmailEditText = 2131362621;
			
			public const int ParticipantNameEditText = 2131362622;
			
			public const int ParticipantsLocalContactsAddressBook = 2131362623;
			
			public const int ParticipantsLocalContactsTextView = 2131362624;
			
			public const int ParticipantsZenririaContactsAddressbook = 2131362625;
			
			public const int ParticipantsZenririaGroupsAddressBook = 2131362626;
			
			public const int ParticipantsZenririaTextView = 2131362627;
			
			public const int PersonImageView = 2131362628;
			
			public const int PersonNameTextView = 2131362629;
			
			public const int PersonUsernameTextView = 2131362630;
			
			public const int RateUsRelativeLayout = 2131362631;
			
			public const int RightArrowImageButton = 2131362632;
			
			public const int SearchListView = 2131362633;
			
			public const int SearchLocationText = 2131362634;
			
			public const int ShareEventViaTextView = 2131362635;
			
			public const int SmsRelativeLayout = 2131362636;
			
			public const int SubscribeToCalendarFeedButton = 2131362637;
			
			public const int TextTextView = 2131362638;
			
			public const int Text_Cell_DetailText = 2131362639;
			
			public const int Text_Cell_MainText = 2131362640;
			
			public const int Text_Cell_image = 2131362641;
			
			public const int TwitterRelativeLayout = 2131362642;
			
			public const int TypeSpinner = 2131362643;
			
			public const int UserBox = 2131362644;
			
			public const int UserLabel = 2131362645;
			
			public const int WebsiteRelativeLayout = 2131362646;
			
			public const int WhatsappRelativeLayout = 2131362647;
			
			public const int arrowNext = 2131362648;
			
			public const int bottomBorder = 2131362649;
			
			public const int category_check = 2131362650;
			
			public const int category_description = 2131362651;
			
			public const int category_image = 2131362652;
			
			public const int category_list = 2131362653;
			
			public const int category_name = 2131362654;
			
			public const int cell_delete = 2131362655;
			
			public const int cell_details = 2131362656;
			
			public const int checkMark = 2131362657;
			
			public const int contentarea_layout_contentfragmentlayout = fragment_container; // the one fragment container, under the name LoggedInActivity uses
			
			public const int contentarea_layout_messagebannerview = 2131362659;
			
			public const int delete_button = 2131362660;
			
			public const int detail1 = 2131362661;
			
			public const int display_name = 2131362662;
			
			public const int email = 2131362663;
			
			public const int email_login_close_page_imageview = 2131362664;
			
			public const int email_login_first_edit_imageview = 2131362665;
			
			public const int email_login_first_edittext = 2131362666;
			
			public const int email_login_have_account_button = 2131362667;
			
			public const int email_login_mainimageview = 2131362668;
			
			public const int email_login_scrollview = 2131362669;
			
			public const int email_login_scrollview_child_relativelayout = 2131362670;
			
			public const int email_login_second_edit_imageview = 2131362671;
			
			public const int email_login_second_edittext = 2131362672;
			
			public const int email_login_signup_button = 2131362673;
			
			public const int end_date_edittext = 2131362674;
			
			public const int end_date_tablerow = 2131362675;
			
			public const int end_time_edittext = 2131362676;
			
			public const int eventEditEditGeneralTypeImageView = 2131362677;
			
			public const int eventEditGeneralAppointmentTypeChevronImageView = 2131362678;
			
			public const int eventEditGeneralAppointmentTypeRelativeLayout = 2131362679;
			
			public const int eventEditGeneralEmailEditText = 2131362680;
			
			public const int eventEditGeneralHideParticipantsCheckBox = 2131362681;
			
			public const int eventEditGeneralHideParticipantsTextView = 2131362682;
			
			public const int eventEditGeneralNotificationCheckBox = 2131362683;
			
			public const int eventEditGeneralNotificationTextView = 2131362684;
			
			public const int eventEditGeneralOpenRegistrationCheckBox = 2131362685;
			
			public const int eventEditGeneralOpenRegistrationTextView = 2131362686;
			
			public const int eventEditGeneralOptionsLayout = 2131362687;
			
			public const int eventEditGeneralOrganizerEditText = 2131362688;
			
			public const int eventEditGeneralParticipantsChangeAvailabilityCheckBox = 2131362689;
			
			public const int eventEditGeneralParticipantsChangeAvailabilityRelativeLayout = 2131362690;
			
			public const int eventEditGeneralParticipantsChangeAvailabilityTextView = 2131362691;
			
			public const int eventEditGeneralShowOptionsTextView = 2131362692;
			
			public const int eventEditGeneralTypeRelativeLayout = 2131362693;
			
			public const int eventEditGeneralTypeTextView = 2131362694;
			
			public const int event_cancel_remark_reason = 2131362695;
			
			public const int event_dates_content = 2131362696;
			
			public const int event_dates_header = 2131362697;
			
			public const int event_description_row = 2131362698;
			
			public const int event_edit_description = 2131362699;
			
			public const int event_edit_label = 2131362700;
			
			public const int event_edit_location = 2131362701;
			
			public const int event_edit_max_date = 2131362702;
			
			public const int event_edit_max_participant = 2131362703;
			
			public const int event_edit_options_continuous_availability = 2131362704;
			
			public const int event_edit_options_continuous_availability_cb = 2131362705;
			
			public const int event_edit_options_hide_participants = 2131362706;
			
			public const int event_edit_options_hide_participants_cb = 2131362707;
			
			public const int event_edit_options_open_registration = 2131362708;
			
			public const int event_edit_options_open_registration_cb = 2131362709;
			
			public const int event_edit_options_send_reminders = 2131362710;
			
			public const int event_edit_options_send_reminders_cb = 2131362711;
			
			public const int event_edit_organizer_emailadress = 2131362712;
			
			public const int event_edit_organizer_name = 2131362713;
			
			public const int event_edit_participant_layout = 2131362714;
			
			public const int event_edit_subscription_view = 2131362715;
			
			public const int event_edit_summary_description_text = 2131362716;
			
			public const int event_edit_summary_picture = 2131362717;
			
			public const int event_edit_summary_title_text = 2131362718;
			
			public const int event_edit_type = 2131362719;
			
			public const int event_location_row = 2131362720;
			
			public const int event_newevent_category = 2131362721;
			
			public const int event_newevent_row = 2131362722;
			
			public const int event_newevent_row_title_date = 2131362723;
			
			public const int event_newevent_title = 2131362724;
			
			public const int event_participant_row_emailaddress = 2131362725;
			
			public const int event_participant_row_name = 2131362726;
			
			public const int event_participants_content = 2131362727;
			
			public const int eventeditadddate_enddate = 2131362728;
			
			public const int eventeditadddate_enddaterelativelayout = 2131362729;
			
			public const int eventeditadddate_enddaterl = 2131362730;
			
			public const int eventeditadddate_endtime = 2131362731;
			
			public const int eventeditadddate_endtimerl = 2131362732;
			
			public const int eventeditadddate_hasenddatecheckbox = 2131362733;
			
			public const int eventeditadddate_remarkedittext = 2131362734;
			
			public const int eventeditadddate_specifyenddaterelativelayout = 2131362735;
			
			public const int eventeditadddate_startdate = 2131362736;
			
			public const int eventeditadddate_startdaterl = 2131362737;
			
			public const int eventeditadddate_starttime = 2131362738;
			
			public const int eventeditadddate_starttimerl = 2131362739;
			
			public const int has_end_date_checkbox = 2131362740;
			
			public const int image = 2131362741;
			
			public const int imageview = 2131362742;
			
			public const int indentedBottomBorder = 2131362743;
			
			public const int invite_contact_delete = 2131362744;
			
			public const int invite_contact_emailaddress = 2131362745;
			
			public const int invite_contact_image = 2131362746;
			
			public const int invite_contact_name = 2131362747;
			
			public const int login_description_textview = 2131362748;
			
			public const int login_emailaddress_edittext = 2131362749;
			
			public const int login_emailbutton = 2131362750;
			
			public const int login_emailfragment_framelayout = 2131362751;
			
			public const int login_facebook_button = 2131362752;
			
			public const int login_facebookbutton = 2131362753;
			
			public const int login_facebooktext = 2131362754;
			
			public const int login_googlebutton = 2131362755;
			
			public const int login_googletext = 2131362756;
			
			public const int login_logo_imageview = 2131362757;
			
			public const int login_relativelayout = 2131362758;
			
			public const int loginconfirmation_continue_button = 2131362759;
			
			public const int loginconfirmation_edit_button = 2131362760;
			
			public const int loginconfirmation_emailaddress = 2131362761;
			
			public const int main_nextstep_button = 2131362762;
			
			public const int menu_archive = global::Zenriria.AL.MenuItemHelper._ArchiveEventId; // the item MenuItemHelper adds
			
			public const int menu_cancel = global::Zenriria.AL.MenuItemHelper._CancelEventId; // the item MenuItemHelper adds
			
			public const int menu_delete = global::Zenriria.AL.MenuItemHelper._DeleteEventId; // the item MenuItemHelper adds
			
			public const int menu_edit = global::Zenriria.AL.MenuItemHelper._EditEventId; // the item MenuItemHelper adds
			
			public const int menu_extramessage = global::Zenriria.AL.MenuItemHelper._ExtraMessageEventId; // the item MenuItemHelper adds
			
			public const int menu_refresh = global::Zenriria.AL.MenuItemHelper._RefreshId; // the item MenuItemHelper adds
			
			public const int menu_setfinaldate = global::Zenriria.AL.MenuItemHelper._SetFinalDateId; // the item MenuItemHelper adds
			
			public const int menu_share = global::Zenriria.AL.MenuItemHelper._EventShare; // the item MenuItemHelper adds
			
			public const int participant_add = 2131362771;
			
			public const int participant_header_textview = 2131362772;
			
			public const int participant_list = 2131362773;
			
			public const int remark_edittext = 2131362774;
			
			public const int selectcontact_checkbox = 2131362775;
			
			public const int start_date_edittext = 2131362776;
			
			public const int start_time_edittext = 2131362777;
			
			public const int step_address_category_image = 2131362778;
			
			public const int step_address_description = 2131362779;
			
			public const int step_address_edit_button = 2131362780;
			
			public const int step_address_header = 2131362781;
			
			public const int step_address_title = 2131362782;
			
			public const int step_date_edit_button = 2131362783;
			
			public const int step_date_header = 2131362784;
			
			public const int step_date_list = 2131362785;
			
			public const int step_location_edit_button = 2131362786;
			
			public const int step_location_header = 2131362787;
			
			public const int step_location_header_bar = 2131362788;
			
			public const int step_location_list = 2131362789;
			
			public const int step_participant_edit_button = 2131362790;
			
			public const int step_participant_header = 2131362791;
			
			public const int step_participant_list = 2131362792;
			
			public const int tabtitle_calendar_textview = 2131362793;
			
			public const int tabtitle_event_textview = 2131362794;
			
			public const int tabtitle_settings_textview = 2131362795;
			
			public const int templates = 2131362796;
			
			public const int text1 = 2131362797;
			
			public const int textview = 2131362798;
			
			public const int topBorder = 2131362799;
			
			public const int cellEditTextEditText = 2131362800;
			
		}
	}
}
#pragma warning restore 1591
