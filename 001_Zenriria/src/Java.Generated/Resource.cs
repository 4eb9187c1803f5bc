#pragma warning disable 1591

namespace Zenriria {
	public partial class Resource {
		public partial class String {
			// aapt resource value: 0x7f050025
			public const int AbbrevPickerDurationDay = 2131034149;
			
			// aapt resource value: 0x7f050024
			public const int AbbrevPickerDurationHour = 2131034148;
			
			// aapt resource value: 0x7f050023
			public const int AbbrevPickerDurationMinute = 2131034147;
			
			// aapt resource value: 0x7f050027
			public const int AbbrevPickerDurationMonth = 2131034151;
			
			// aapt resource value: 0x7f050026
			public const int AbbrevPickerDurationWeek = 2131034150;
			
			// aapt resource value: 0x7f050028
			public const int AbbrevPickerDurationYear = 2131034152;
			
			// aapt resource value: 0x7f050197
			public const int Account = 2131034519;
			
			// aapt resource value: 0x7f0500df
			public const int Activity = 2131034335;
			
			// aapt resource value: 0x7f05001a
			public const int Add = 2131034138;
			
			// aapt resource value: 0x7f05013b
			public const int Again = 2131034427;
			
			// aapt resource value: 0x7f0500c8
			public const int All_day = 2131034312;
			
			// aapt resource value: 0x7f0501cf
			public const int Appointment = 2131034575;
			
			// aapt resource value: 0x7f0500a3
			public const int Arabic = 2131034275;
			
			// aapt resource value: 0x7f0500eb
			public const int Attend = 2131034347;
			
			// aapt resource value: 0x7f05000d
			public const int AutocolorType = 2131034125;
			
			// aapt resource value: 0x7f05002f
			public const int Availability = 2131034159;
			
			// aapt resource value: 0x7f05004b
			public const int Back = 2131034187;
			
			// aapt resource value: 0x7f050050
			public const int Bar = 2131034192;
			
			// aapt resource value: 0x7f050198
			public const int Basic = 2131034520;
			
			// aapt resource value: 0x7f0500e4
			public const int Business = 2131034340;
			
			// aapt resource value: 0x7f05003c
			public const int Calendar = 2131034172;
			
			// aapt resource value: 0x7f050007
			public const int Calendars = 2131034119;
			
			// aapt resource value: 0x7f050013
			public const int Cancel = 2131034131;
			
			// aapt resource value: 0x7f050102
			public const int Cancelled = 2131034370;
			
			// aapt resource value: 0x7f050043
			public const int Category = 2131034179;
			
			// aapt resource value: 0x7f0500ec
			public const int Celebration = 2131034348;
			
			// aapt resource value: 0x7f050049
			public const int Close = 2131034185;
			
			// aapt resource value: 0x7f05012e
			public const int Closed = 2131034414;
			
			// aapt resource value: 0x7f0500e5
			public const int Coffee = 2131034341;
			
			// aapt resource value: 0x7f05015e
			public const int Comment = 2131034462;
			
			// aapt resource value: 0x7f05011e
			public const int Comments = 2131034398;
			
			// aapt resource value: 0x7f050030
			public const int Completed = 2131034160;
			
			// aapt resource value: 0x7f0501b2
			public const int Contact = 2131034546;
			
			// aapt resource value: 0x7f050006
			public const int Contacts = 2131034118;
			
			// aapt resource value: 0x7f050010
			public const int Copy = 2131034128;
			
			// aapt resource value: 0x7f050162
			public const int Count = 2131034466;
			
			// aapt resource value: 0x7f0500a6
			public const int Czech = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public const int Danish = 2131034279;
			
			// aapt resource value: 0x7f05002a
			public const int Date = 2131034154;
			
			// aapt resource value: 0x7f050062
			public const int Dates = 2131034210;
			
			// aapt resource value: 0x7f050206
			public const int Default = 2131034630;
			
			// aapt resource value: 0x7f050015
			public const int Delete = 2131034133;
			
			// aapt resource value: 0x7f050103
			public const int Deleted = 2131034371;
			
			// aapt resource value: 0x7f050147
			public const int Description = 2131034439;
			
			// aapt resource value: 0x7f05004c
			public const int Done = 2131034188;
			
			// aapt resource value: 0x7f0500e1
			public const int Drink = 2131034337;
			
			// aapt resource value: 0x7f0500a8
			public const int Dutch = 2131034280;
			
			// aapt resource value: 0x7f050018
			public const int Edit = 2131034136;
			
			// aapt resource value: 0x7f050040
			public const int Email = 2131034176;
			
			// aapt resource value: 0x7f050165
			public const int Ends = 2131034469;
			
			// aapt resource value: 0x7f0500a9
			public const int English = 2131034281;
			
			// aapt resource value: 0x7f050037
			public const int Event = 2131034167;
			
			// aapt resource value: 0x7f050041
			public const int Events = 2131034177;
			
			// aapt resource value: 0x7f050063
			public const int Everyone = 2131034211;
			
			// aapt resource value: 0x7f050042
			public const int ExportDefaultFilename = 2131034178;
			
			// aapt resource value: 0x7f05000e
			public const int ExportTitleEvents = 2131034126;
			
			// aapt resource value: 0x7f05006f
			public const int Finalize = 2131034223;
			
			// aapt resource value: 0x7f0500aa
			public const int Finnish = 2131034282;
			
			// aapt resource value: 0x7f0500ab
			public const int French = 2131034283;
			
			// aapt resource value: 0x7f0500e8
			public const int Gathering = 2131034344;
			
			// aapt resource value: 0x7f050207
			public const int General = 2131034631;
			
			// aapt resource value: 0x7f0500ac
			public const int German = 2131034284;
			
			// aapt resource value: 0x7f0501b8
			public const int Group = 2131034552;
			
			// aapt resource value: 0x7f050056
			public const int Groups = 2131034198;
			
			// aapt resource value: 0x7f0500ad
			public const int Hebrew = 2131034285;
			
			// aapt resource value: 0x7f050017
			public const int Hide = 2131034135;
			
			// aapt resource value: 0x7f0500ed
			public const int Holiday = 2131034349;
			
			// aapt resource value: 0x7f0500ae
			public const int Hungarian = 2131034286;
			
			// aapt resource value: 0x7f0501a2
			public const int Information = 2131034530;
			
			// aapt resource value: 0x7f05000f
			public const int InstallCloseButtonTitle = 2131034127;
			
			// aapt resource value: 0x7f0501d3
			public const int Invitation = 2131034579;
			
			// aapt resource value: 0x7f05002d
			public const int Invitations = 2131034157;
			
			// aapt resource value: 0x7f05002c
			public const int Invite = 2131034156;
			
			// aapt resource value: 0x7f0500af
			public const int Italian = 2131034287;
			
			// aapt resource value: 0x7f0500b0
			public const int Japanese = 2131034288;
			
			// aapt resource value: 0x7f0501eb
			public const int KakaoTalk = 2131034603;
			
			// aapt resource value: 0x7f0500b1
			public const int Korean = 2131034289;
			
			// aapt resource value: 0x7f05004a
			public const int Language = 2131034186;
			
			// aapt resource value: 0x7f0501ea
			public const int Line = 2131034602;
			
			// aapt resource value: 0x7f050035
			public const int Location = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int Locations = 2131034166;
			
			// aapt resource value: 0x7f050057
			public const int Login = 2131034199;
			
			// aapt resource value: 0x7f0500e7
			public const int Lunch = 2131034343;
			
			// aapt resource value: 0x7f05015d
			public const int Manage = 2131034461;
			
			// aapt resource value: 0x7f0501d1
			public const int Meet = 2131034577;
			
			// aapt resource value: 0x7f0500f2
			public const int Message = 2131034354;
			
			// aapt resource value: 0x7f05001b
			public const int Name = 2131034139;
			
			// aapt resource value: 0x7f0501bc
			public const int Navigate = 2131034556;
			
			// aapt resource value: 0x7f050011
			public const int New = 2131034129;
			
			// aapt resource value: 0x7f050054
			public const int Next = 2131034196;
			
			// aapt resource value: 0x7f050053
			public const int No = 2131034195;
			
			// aapt resource value: 0x7f050209
			public const int None = 2131034633;
			
			// aapt resource value: 0x7f0500b2
			public const int Norwegian = 2131034290;
			
			// aapt resource value: 0x7f050014
			public const int OK = 2131034132;
			
			// aapt resource value: 0x7f0501e4
			public const int Occasion = 2131034596;
			
			// aapt resource value: 0x7f0500c2
			public const int Open = 2131034306;
			
			// aapt resource value: 0x7f05001c
			public const int Options = 2131034140;
			
			// aapt resource value: 0x7f05003e
			public const int Other = 2131034174;
			
			// aapt resource value: 0x7f050152
			public const int Participant = 2131034450;
			
			// aapt resource value: 0x7f0500f4
			public const int Participants = 2131034356;
			
			// aapt resource value: 0x7f0500e3
			public const int Party = 2131034339;
			
			// aapt resource value: 0x7f05004e
			public const int Password = 2131034190;
			
			// aapt resource value: 0x7f0501d2
			public const int Plan = 2131034578;
			
			// aapt resource value: 0x7f0500b3
			public const int Polish = 2131034291;
			
			// aapt resource value: 0x7f0500b4
			public const int Portuguese = 2131034292;
			
			// aapt resource value: 0x7f0500f6
			public const int Previous = 2131034358;
			
			// aapt resource value: 0x7f0500f7
			public const int Ready = 2131034359;
			
			// aapt resource value: 0x7f05007a
			public const int Refresh = 2131034234;
			
			// aapt resource value: 0x7f050122
			public const int Registered = 2131034402;
			
			// aapt resource value: 0x7f0500fe
			public const int Registration = 2131034366;
			
			// aapt resource value: 0x7f0500dd
			public const int Remark = 2131034333;
			
			// aapt resource value: 0x7f050161
			public const int Remove = 2131034465;

			// aapt resource value: 0x7f050064
			public const int Responded = 2131034212;

			// aapt resource value: 0x7f0500ee
			public const int Responses = 2131034350;

			// aapt resource value: 0x7f050051
			public const int Restaurant = 2131034193;
			
			// aapt resource value: 0x7f050009
			public const int RollingEventMarkedAsDone = 2131034121;
			
			// aapt resource value: 0x7f0501d0
			public const int Roster = 2131034576;
			
			// aapt resource value: 0x7f0500b5
			public const int Russian = 2131034293;
			
			// aapt resource value: 0x7f050020
			public const int SMS = 2131034144;
			
			// aapt resource value: 0x7f050160
			public const int Save = 2131034464;
			
			// aapt resource value: 0x7f0500fc
			public const int Schedule = 2131034364;
			
			// aapt resource value: 0x7f05012a
			public const int Scheduled = 2131034410;
			
			// aapt resource value: 0x7f05001d
			public const int Search = 2131034141;
			
			// aapt resource value: 0x7f0500f0
			public const int Send = 2131034352;
			
			// aapt resource value: 0x7f050016
			public const int Settings = 2131034134;
			
			// aapt resource value: 0x7f050012
			public const int Share = 2131034130;
			
			// aapt resource value: 0x7f05001f
			public const int ShareMessagesAppName = 2131034143;
			
			// aapt resource value: 0x7f0500b6
			public const int Slovak = 2131034294;
			
			// aapt resource value: 0x7f0500a1
			public const int Sort = 2131034273;
			
			// aapt resource value: 0x7f0500b7
			public const int Spanish = 2131034295;
			
			// aapt resource value: 0x7f0501c7
			public const int Specify = 2131034567;
			
			// aapt resource value: 0x7f0500e0
			public const int Sport = 2131034336;
			
			// aapt resource value: 0x7f050164
			public const int Starts = 2131034468;
			
			// aapt resource value: 0x7f0500bc
			public const int Subscribe = 2131034300;
			
			// aapt resource value: 0x7f05003d
			public const int Subscription = 2131034173;
			
			// aapt resource value: 0x7f0501c0
			public const int Summary = 2131034560;
			
			// aapt resource value: 0x7f0501a8
			public const int Support = 2131034536;
			
			// aapt resource value: 0x7f0500b8
			public const int Swedish = 2131034296;
			
			// aapt resource value: 0x7f05004d
			public const int Text = 2131034189;
			
			// aapt resource value: 0x7f0500b9
			public const int Thai = 2131034297;
			
			// aapt resource value: 0x7f050019
			public const int Title = 2131034137;
			
			// aapt resource value: 0x7f0500fd
			public const int ToSchedule = 2131034365;
			
			// aapt resource value: 0x7f0500e9
			public const int Training = 2131034345;
			
			// aapt resource value: 0x7f0500e6
			public const int Travel = 2131034342;
			
			// aapt resource value: 0x7f0500ba
			public const int Turkish = 2131034298;
			
			// aapt resource value: 0x7f0501e8
			public const int Twitter = 2131034600;
			
			// aapt resource value: 0x7f05003f
			public const int Type = 2131034175;
			
			// aapt resource value: 0x7f050163
			public const int Version = 2131034467;
			
			// aapt resource value: 0x7f0500e2
			public const int Visit = 2131034338;
			
			// aapt resource value: 0x7f050059
			public const int Vote = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int Votes = 2131034202;
			
			// aapt resource value: 0x7f0501e9
			public const int WeChat = 2131034601;
			
			// aapt resource value: 0x7f0500d2
			public const int Website = 2131034322;
			
			// aapt resource value: 0x7f0501ce
			public const int Welcome = 2131034574;
			
			// aapt resource value: 0x7f0501e7
			public const int Whatsapp = 2131034599;
			
			// aapt resource value: 0x7f050052
			public const int Yes = 2131034194;
			
			// aapt resource value: 0x7f050079
			public const int _005bapprefresh_005d = 2131034233;
			
			// aapt resource value: 0x7f05007e
			public const int _005bbluetooth_005d = 2131034238;
			
			// aapt resource value: 0x7f050076
			public const int _005bcalendars_005d = 2131034230;
			
			// aapt resource value: 0x7f05007d
			public const int _005bcamera_005d = 2131034237;
			
			// aapt resource value: 0x7f050077
			public const int _005bcontacts_005d = 2131034231;
			
			// aapt resource value: 0x7f050080
			public const int _005bhealth_005d = 2131034240;
			
			// aapt resource value: 0x7f050078
			public const int _005blocation_005d = 2131034232;
			
			// aapt resource value: 0x7f050047
			public const int _005bmailcontcal_005d = 2131034183;
			
			// aapt resource value: 0x7f05007f
			public const int _005bmicrophone_005d = 2131034239;
			
			// aapt resource value: 0x7f05007b
			public const int _005bmobiledata_005d = 2131034235;
			
			// aapt resource value: 0x7f050074
			public const int _005bnotifications_005d = 2131034228;
			
			// aapt resource value: 0x7f05007c
			public const int _005bphotos_005d = 2131034236;
			
			// aapt resource value: 0x7f050075
			public const int _005bprivacy_005d = 2131034229;
			
			// aapt resource value: 0x7f050081
			public const int _005breminders_005d = 2131034241;
			
			// aapt resource value: 0x7f050073
			public const int _005bsubscribedcal_005d = 2131034227;
			
			// aapt resource value: 0x7f050203
			public const int _base = 2131034627;
			
			// aapt resource value: 0x7f050212
			public const int abs__action_bar_home_description = 2131034642;
			
			// aapt resource value: 0x7f050213
			public const int abs__action_bar_up_description = 2131034643;
			
			// aapt resource value: 0x7f050214
			public const int abs__action_menu_overflow_description = 2131034644;
			
			// aapt resource value: 0x7f050215
			public const int abs__action_mode_done = 2131034645;
			
			// aapt resource value: 0x7f050216
			public const int abs__activity_chooser_view_see_all = 2131034646;
			
			// aapt resource value: 0x7f050217
			public const int abs__activitychooserview_choose_application = 2131034647;
			
			// aapt resource value: 0x7f05021c
			public const int abs__searchview_description_clear = 2131034652;
			
			// aapt resource value: 0x7f05021b
			public const int abs__searchview_description_query = 2131034651;
			
			// aapt resource value: 0x7f05021a
			public const int abs__searchview_description_search = 2131034650;
			
			// aapt resource value: 0x7f05021d
			public const int abs__searchview_description_submit = 2131034653;
			
			// aapt resource value: 0x7f05021e
			public const int abs__searchview_description_voice = 2131034654;
			
			// aapt resource value: 0x7f050218
			public const int abs__shareactionprovider_share_with = 2131034648;
			
			// aapt resource value: 0x7f050219
			public const int abs__shareactionprovider_share_with_application = 2131034649;
			
			// aapt resource value: 0x7f0500cc
			public const int access_denied = 2131034316;
			
			// aapt resource value: 0x7f05015c
			public const int add_comment = 2131034460;
			
			// aapt resource value: 0x7f050021
			public const int add_contact = 2131034145;
			
			// aapt resource value: 0x7f05014e
			public const int add_date = 2131034446;
			
			// aapt resource value: 0x7f050166
			public const int add_email_address = 2131034470;
			
			// aapt resource value: 0x7f0501ae
			public const int add_group = 2131034542;
			
			// aapt resource value: 0x7f0501de
			public const int add_participant = 2131034590;
			
			// aapt resource value: 0x7f05014f
			public const int add_participants = 2131034447;
			
			// aapt resource value: 0x7f05014d
			public const int add_participants_to_address_book = 2131034445;
			
			// aapt resource value: 0x7f0500dc
			public const int add_to_calendar = 2131034332;
			
			// aapt resource value: 0x7f0501e5
			public const int additional_settings = 2131034597;
			
			// aapt resource value: 0x7f050116
			public const int address_book = 2131034390;
			
			// aapt resource value: 0x7f0501ad
			public const int all_contacts = 2131034541;
			
			// aapt resource value: 0x7f050071
			public const int all_participants_will_then_receive_a_confirmation_of_the_events_final_date_and_location = 2131034225;
			
			// aapt resource value: 0x7f0501dd
			public const int all_participants_will_then_receive_a_confirmation_of_the_final_date_and_location = 2131034589;
			
			// aapt resource value: 0x7f050205
			public const int already_have_an_account = 2131034629;
			
			// aapt resource value: 0x7f050136
			public const int an_email_has_been_sent_to = 2131034422;
			
			// aapt resource value: 0x7f0501ef
			public const int an_email_has_been_sent_to_8da5adba713b83ce556bdb5f6d791b1e = 2131034607;
			
			// aapt resource value: 0x7f05016a
			public const int an_email_has_been_sent_to_please_click_on_the_link_in_the_email_to_confirm_the_email_address = 2131034474;
			
			// aapt resource value: 0x7f050180
			public const int an_error_has_occurred_the_event_could_not_be_cancelled = 2131034496;
			
			// aapt resource value: 0x7f050181
			public const int an_error_has_occurred_the_event_could_not_be_deleted = 2131034497;
			
			// aapt resource value: 0x7f050183
			public const int an_error_has_occurred_the_event_could_not_be_retrieved = 2131034499;
			
			// aapt resource value: 0x7f050182
			public const int an_error_has_occurred_the_event_could_not_be_saved = 2131034498;
			
			// aapt resource value: 0x7f050175
			public const int an_error_has_occurred_the_event_could_not_be_updated = 2131034485;
			
			// aapt resource value: 0x7f050189
			public const int an_error_occurred_appointment_type_unknown = 2131034505;
			
			// aapt resource value: 0x7f050195
			public const int an_error_occurred_missing_token = 2131034517;
			
			// aapt resource value: 0x7f0501ab
			public const int an_error_occurred_please_send_your_comment_to_supportmail = 2131034539;
			
			// aapt resource value: 0x7f050194
			public const int an_error_occurred_while_closing_dates = 2131034516;
			
			// aapt resource value: 0x7f05018e
			public const int an_error_occurred_while_creating_user = 2131034510;
			
			// aapt resource value: 0x7f0501b4
			public const int an_error_occurred_while_logging_in_with_facebook_please_try_again = 2131034548;
			
			// aapt resource value: 0x7f0501b6
			public const int an_error_occurred_while_logging_in_with_google_please_try_again = 2131034550;
			
			// aapt resource value: 0x7f050185
			public const int an_error_occurred_while_logging_off = 2131034501;
			
			// aapt resource value: 0x7f050191
			public const int an_error_occurred_while_retrieving_the_appointments = 2131034513;
			
			// aapt resource value: 0x7f050187
			public const int an_error_occurred_while_saving_the_contact = 2131034503;
			
			// aapt resource value: 0x7f050186
			public const int an_error_occurred_while_saving_the_group = 2131034502;
			
			// aapt resource value: 0x7f050188
			public const int an_error_occurred_while_saving_the_remark = 2131034504;
			
			// aapt resource value: 0x7f050190
			public const int an_error_occurred_while_saving_your_availability = 2131034512;
			
			// aapt resource value: 0x7f050193
			public const int an_error_occurred_while_scheduling = 2131034515;
			
			// aapt resource value: 0x7f050192
			public const int an_error_occurred_while_setting_the_date = 2131034514;
			
			// aapt resource value: 0x7f05018f
			public const int an_unknown_error_has_occurred = 2131034511;
			
			// aapt resource value: 0x7f05018d
			public const int an_unknown_error_occurred_device_user_undefined = 2131034509;
			
			// aapt resource value: 0x7f05018c
			public const int an_unknown_error_occurred_user_device = 2131034508;
			
			// aapt resource value: 0x7f050004
			public const int announcement = 2131034116;
			
			// aapt resource value: 0x7f050003
			public const int announcement_description = 2131034115;
			
			// aapt resource value: 0x7f05020a
			public const int application = 2131034634;
			
			// aapt resource value: 0x7f050154
			public const int application_contacts = 2131034452;
			
			// aapt resource value: 0x7f050155
			public const int application_groups = 2131034453;
			
			// aapt resource value: 0x7f05008a
			public const int application_has_no_access_to_apprefresh = 2131034250;
			
			// aapt resource value: 0x7f050092
			public const int application_has_no_access_to_bluetooth = 2131034258;
			
			// aapt resource value: 0x7f050082
			public const int application_has_no_access_to_calendars = 2131034242;
			
			// aapt resource value: 0x7f05008e
			public const int application_has_no_access_to_camera = 2131034254;
			
			// aapt resource value: 0x7f050084
			public const int application_has_no_access_to_contacts = 2131034244;
			
			// aapt resource value: 0x7f050096
			public const int application_has_no_access_to_health = 2131034262;
			
			// aapt resource value: 0x7f050088
			public const int application_has_no_access_to_location = 2131034248;
			
			// aapt resource value: 0x7f050094
			public const int application_has_no_access_to_microphone = 2131034260;
			
			// aapt resource value: 0x7f05008c
			public const int application_has_no_access_to_mobiledata = 2131034252;
			
			// aapt resource value: 0x7f050086
			public const int application_has_no_access_to_notifications = 2131034246;
			
			// aapt resource value: 0x7f050090
			public const int application_has_no_access_to_photos = 2131034256;
			
			// aapt resource value: 0x7f050098
			public const int application_has_no_access_to_reminders = 2131034264;
			
			// aapt resource value: 0x7f0500d9
			public const int application_has_no_access_to_the_calendars_you_can_give_application_access_in_the_settings_app_priva = 2131034329;
			
			// aapt resource value: 0x7f0501a4
			public const int application_is_powered_by_company = 2131034532;
			
			// aapt resource value: 0x7f05016f
			public const int application_is_unreachable_please_check_your_internet_connection_or_try_again_later = 2131034479;
			
			// aapt resource value: 0x7f050069
			public const int application_makes_it_easy = 2131034217;
			
			// aapt resource value: 0x7f0501c1
			public const int appointment_type = 2131034561;
			
			// aapt resource value: 0x7f0501fa
			public const int are_you_sure_you_dont_want_to_save_the_changes = 2131034618;
			
			// aapt resource value: 0x7f0501fb
			public const int are_you_sure_you_want_to_cancel_the_event = 2131034619;
			
			// aapt resource value: 0x7f050128
			public const int are_you_sure_you_want_to_close_the_date = 2131034408;
			
			// aapt resource value: 0x7f0501c4
			public const int are_you_sure_you_want_to_delete_this_contact = 2131034564;
			
			// aapt resource value: 0x7f050131
			public const int are_you_sure_you_want_to_delete_this_event = 2131034417;
			
			// aapt resource value: 0x7f0501c6
			public const int are_you_sure_you_want_to_delete_this_group = 2131034566;
			
			// aapt resource value: 0x7f0501f8
			public const int are_you_sure_you_want_to_delete_this_time_slot = 2131034616;
			
			// aapt resource value: 0x7f050129
			public const int are_you_sure_you_want_to_open_the_date = 2131034409;
			
			// aapt resource value: 0x7f050127
			public const int are_you_sure_you_want_to_set_the_final_date = 2131034407;
			
			// aapt resource value: 0x7f050199
			public const int are_you_sure_you_want_to_sign_out = 2131034521;
			
			// aapt resource value: 0x7f05016c
			public const int are_you_sure_you_want_to_unlink = 2131034476;
			
			// aapt resource value: 0x7f050176
			public const int authorization_key_invalid = 2131034486;
			
			// aapt resource value: 0x7f050177
			public const int authorization_key_required = 2131034487;
			
			// aapt resource value: 0x7f050001
			public const int banner_message = 2131034113;
			
			// aapt resource value: 0x7f050200
			public const int base_subscription = 2131034624;
			
			// aapt resource value: 0x7f05004f
			public const int cafe = 2131034191;
			
			// aapt resource value: 0x7f05019a
			public const int calendar_feed = 2131034522;
			
			// aapt resource value: 0x7f0501fe
			public const int cancel_event = 2131034622;
			
			// aapt resource value: 0x7f050120
			public const int change_availability = 2131034400;
			
			// aapt resource value: 0x7f05011f
			public const int change_event = 2131034399;
			
			// aapt resource value: 0x7f0500f8
			public const int change_location_preferences = 2131034360;
			
			// aapt resource value: 0x7f050121
			public const int change_registrations = 2131034401;
			
			// aapt resource value: 0x7f05020d
			public const int check_conformation = 2131034637;
			
			// aapt resource value: 0x7f05020b
			public const int check_your_inbox = 2131034635;
			
			// aapt resource value: 0x7f0500a4
			public const int chinese_simplified = 2131034276;
			
			// aapt resource value: 0x7f0500a5
			public const int chinese_traditional = 2131034277;
			
			// aapt resource value: 0x7f050137
			public const int click_on_the_link_in_the_email_to_confirm_your_registration = 2131034423;
			
			// aapt resource value: 0x7f0501cc
			public const int click_to_add_the_date_as_a_suggestion = 2131034572;
			
			// aapt resource value: 0x7f05012c
			public const int close_dates = 2131034412;
			
			// aapt resource value: 0x7f05017f
			public const int comment_required = 2131034495;
			
			// aapt resource value: 0x7f0500c3
			public const int compare_this_option_to_your_calendar_by_enabling_access_in_your_privacy_settings = 2131034307;
			
			// aapt resource value: 0x7f0500ff
			public const int concept_not_yet_sent = 2131034367;
			
			// aapt resource value: 0x7f05013a
			public const int confirmed_continue = 2131034426;
			
			// aapt resource value: 0x7f0501b1
			public const int contact_email_address_invalid = 2131034545;
			
			// aapt resource value: 0x7f0501b0
			public const int contact_email_address_required = 2131034544;
			
			// aapt resource value: 0x7f0501af
			public const int contact_name_required = 2131034543;
			
			// aapt resource value: 0x7f050039
			public const int copy_event = 2131034169;
			
			// aapt resource value: 0x7f050066
			public const int create_appointment = 2131034214;
			
			// aapt resource value: 0x7f050117
			public const int create_event = 2131034391;
			
			// aapt resource value: 0x7f0500f5
			public const int dear_participant_n_n_n_nkind_regards_n_n = 2131034357;
			
			// aapt resource value: 0x7f0500cb
			public const int dear_sign_up_for_my_appointment_the_link_does_not_work_then_copy_the_following_address_into_your_bro = 2131034315;
			
			// aapt resource value: 0x7f0501c3
			public const int delete_contact = 2131034563;
			
			// aapt resource value: 0x7f05001e
			public const int delete_event = 2131034142;
			
			// aapt resource value: 0x7f05003a
			public const int delete_event_c867d37ae041f5560daccf299b72f5ac = 2131034170;
			
			// aapt resource value: 0x7f0501c5
			public const int delete_group = 2131034565;
			
			// aapt resource value: 0x7f050139
			public const int didnt_you_receive_the_email_or_do_you_want_to_sign_up_with_another_email_address = 2131034425;
			
			// aapt resource value: 0x7f05011b
			public const int do_you_want_to_give_access_follow_these_steps = 2131034395;
			
			// aapt resource value: 0x7f05019c
			public const int do_you_want_to_see_all_your_application_events_in_your_calendar_then_subscribe_to_the_application_ca = 2131034524;
			
			// aapt resource value: 0x7f0501f2
			public const int dont_have_an_account = 2131034610;
			
			// aapt resource value: 0x7f05013f
			public const int dont_save = 2131034431;
			
			// aapt resource value: 0x7f050140
			public const int dont_update_event = 2131034432;
			
			// aapt resource value: 0x7f050002
			public const int download = 2131034114;
			
			// aapt resource value: 0x7f0500de
			public const int eat_out = 2131034334;
			
			// aapt resource value: 0x7f0500bf
			public const int edit_availability = 2131034303;
			
			// aapt resource value: 0x7f050168
			public const int edit_email_address = 2131034472;
			
			// aapt resource value: 0x7f05003b
			public const int edit_event = 2131034171;
			
			// aapt resource value: 0x7f0500bb
			public const int edit_subscription = 2131034299;
			
			// aapt resource value: 0x7f050055
			public const int email_address = 2131034197;
			
			// aapt resource value: 0x7f05016e
			public const int email_address_invalid = 2131034478;
			
			// aapt resource value: 0x7f05016d
			public const int email_address_required = 2131034477;
			
			// aapt resource value: 0x7f050134
			public const int enter_your_email_address = 2131034420;
			
			// aapt resource value: 0x7f0500db
			public const int event_is_in_the_calendar = 2131034331;
			
			// aapt resource value: 0x7f050170
			public const int event_not_found = 2131034480;
			
			// aapt resource value: 0x7f0501db
			public const int event_type = 2131034587;
			
			// aapt resource value: 0x7f05006d
			public const int every_participant_will_receive_a_link_with_which_they_can_provide_their_availability = 2131034221;
			
			// aapt resource value: 0x7f0501dc
			public const int every_participant_will_receive_an_email_containing_a_personal_link_with_which_they_can_provide_their = 2131034588;
			
			// aapt resource value: 0x7f050101
			public const int everyone_has_responded = 2131034369;
			
			// aapt resource value: 0x7f050060
			public const int everyone_has_responded_to_the_event = 2131034208;
			
			// aapt resource value: 0x7f050211
			public const int extra_options = 2131034641;
			
			// aapt resource value: 0x7f0501ac
			public const int feedback_testflight_temp = 2131034540;
			
			// aapt resource value: 0x7f050126
			public const int final_date_set = 2131034406;
			
			// aapt resource value: 0x7f05015f
			public const int final_location = 2131034463;
			
			// aapt resource value: 0x7f050067
			public const int finding_a_suitable_date_for_an_event_can_be_a_difficult_task = 2131034215;
			
			// aapt resource value: 0x7f050135
			public const int finding_a_suitable_time_for_an_event_can_be_a_difficult_task_application_provides_an_easy_solution_t = 2131034421;
			
			// aapt resource value: 0x7f0501a5
			public const int follow_us_on_twitter = 2131034533;
			
			// aapt resource value: 0x7f0501ff
			public const int free_subscription = 2131034623;
			
			// aapt resource value: 0x7f05021f
			public const int ga_trackingId = 2131034655;
			
			// aapt resource value: 0x7f05011d
			public const int go_back_to_application_and_select_the_draft_event_to_continue = 2131034397;
			
			// aapt resource value: 0x7f0500ea
			public const int go_out = 2131034346;
			
			// aapt resource value: 0x7f05002b
			public const int go_to_a_date = 2131034155;
			
			// aapt resource value: 0x7f050048
			public const int go_to_subscribedcal_usually_the_last_one_and_select_the_calendar_you_want_to_delete = 2131034184;
			
			// aapt resource value: 0x7f050029
			public const int go_to_today = 2131034153;
			
			// aapt resource value: 0x7f0501e1
			public const int good_suggestion = 2131034593;
			
			// aapt resource value: 0x7f05017c
			public const int group_name_required = 2131034492;
			
			// aapt resource value: 0x7f0500f9
			public const int has_added_a_comment_in_the_event = 2131034361;
			
			// aapt resource value: 0x7f0500fa
			public const int has_changed_a_comment_in_the_event = 2131034362;
			
			// aapt resource value: 0x7f05005c
			public const int has_changed_the_event = 2131034204;
			
			// aapt resource value: 0x7f05005e
			public const int has_changed_your_availability_for_the_event = 2131034206;
			
			// aapt resource value: 0x7f05005b
			public const int has_invited_you_to_the_event = 2131034203;
			
			// aapt resource value: 0x7f05005f
			public const int has_responded_to_the_event = 2131034207;
			
			// aapt resource value: 0x7f0500fb
			public const int has_scheduled_you_for_the_event = 2131034363;
			
			// aapt resource value: 0x7f050061
			public const int has_set_a_final_date_for_the_event = 2131034209;
			
			// aapt resource value: 0x7f0501bb
			public const int hidden_invitations = 2131034555;
			
			// aapt resource value: 0x7f0501df
			public const int hide_options = 2131034591;
			
			// aapt resource value: 0x7f05014a
			public const int hide_participants = 2131034442;
			
			// aapt resource value: 0x7f050045
			public const int how_to_remove_a_subscribedcal = 2131034181;
			
			// aapt resource value: 0x7f0501cd
			public const int in_just_a_few_simple_steps_you_will_create_an_appointment_suggest_some_locations_and_dates_then_invi = 2131034573;
			
			// aapt resource value: 0x7f05006b
			public const int in_just_a_few_simple_steps_you_will_create_an_event_suggest_locations_and_dates_and_invite_the_parti = 2131034219;
			
			// aapt resource value: 0x7f050173
			public const int invalid_application_key_access_to_application_is_denied = 2131034483;
			
			// aapt resource value: 0x7f050100
			public const int invitations_sent = 2131034368;
			
			// aapt resource value: 0x7f050169
			public const int is_already_linked_to_your_account = 2131034473;
			
			// aapt resource value: 0x7f05016b
			public const int is_unlinked_from_your_account = 2131034475;
			
			// aapt resource value: 0x7f0501f9
			public const int lets_get_started = 2131034617;
			
			// aapt resource value: 0x7f050000
			public const int library_name = 2131034112;
			
			// aapt resource value: 0x7f0501a6
			public const int like_us_on_facebook = 2131034534;
			
			// aapt resource value: 0x7f0500c1
			public const int link_copied = 2131034305;
			
			// aapt resource value: 0x7f0500da
			public const int link_to_the_application_appointment = 2131034330;
			
			// aapt resource value: 0x7f050153
			public const int local_contacts = 2131034451;
			
			// aapt resource value: 0x7f05020f
			public const int login_with_email = 2131034639;
			
			// aapt resource value: 0x7f0501b3
			public const int login_with_facebook = 2131034547;
			
			// aapt resource value: 0x7f0501b5
			public const int login_with_google = 2131034549;
			
			// aapt resource value: 0x7f0501ec
			public const int lost_password = 2131034604;
			
			// aapt resource value: 0x7f050008
			public const int mail_contacts_calendars = 2131034120;
			
			// aapt resource value: 0x7f0500d1
			public const int mail_us = 2131034321;
			
			// aapt resource value: 0x7f0500cf
			public const int maximum_number_of_entries_optional = 2131034319;
			
			// aapt resource value: 0x7f0500ce
			public const int my_events = 2131034318;
			
			// aapt resource value: 0x7f05017b
			public const int name_required = 2131034491;
			
			// aapt resource value: 0x7f0501ca
			public const int navigate_to_a_date_quickly = 2131034570;
			
			// aapt resource value: 0x7f050133
			public const int next_step = 2131034419;
			
			// aapt resource value: 0x7f05011a
			public const int no_access_to_the_contacts = 2131034394;
			
			// aapt resource value: 0x7f05018b
			public const int no_date_can_be_set_if_the_event_is_completed = 2131034507;
			
			// aapt resource value: 0x7f050038
			public const int no_events = 2131034168;
			
			// aapt resource value: 0x7f050118
			public const int no_invitations = 2131034392;
			
			// aapt resource value: 0x7f050124
			public const int no_registrations = 2131034404;
			
			// aapt resource value: 0x7f050033
			public const int no_thanks = 2131034163;
			
			// aapt resource value: 0x7f050123
			public const int not_registered_on_this_date = 2131034403;
			
			// aapt resource value: 0x7f050065
			public const int not_responded = 2131034213;
			
			// aapt resource value: 0x7f05012b
			public const int not_scheduled = 2131034411;
			
			// aapt resource value: 0x7f050149
			public const int notifications_by_replies = 2131034441;
			
			// aapt resource value: 0x7f05012f
			public const int number_of_registrations = 2131034415;
			
			// aapt resource value: 0x7f0501e6
			public const int once_you_have_created_the_event_the_invitation_can_be_send_by = 2131034598;
			
			// aapt resource value: 0x7f05010c
			public const int one_participant_has_been_added = 2131034380;
			
			// aapt resource value: 0x7f05012d
			public const int open_dates = 2131034413;
			
			// aapt resource value: 0x7f0500c7
			public const int open_privacy_settings = 2131034311;
			
			// aapt resource value: 0x7f05014b
			public const int open_registration = 2131034443;
			
			// aapt resource value: 0x7f0501d8
			public const int open_registration_with_public_link = 2131034584;
			
			// aapt resource value: 0x7f050046
			public const int open_settings_app_and_go_to = 2131034182;
			
			// aapt resource value: 0x7f0501f6
			public const int or = 2131034614;
			
			// aapt resource value: 0x7f0501c9
			public const int or_add_dates_manually = 2131034569;
			
			// aapt resource value: 0x7f0501cb
			public const int or_browse_your_calendar = 2131034571;
			
			// aapt resource value: 0x7f0501e2
			public const int other_suggestion = 2131034594;
			
			// aapt resource value: 0x7f050201
			public const int paid_subscription = 2131034625;
			
			// aapt resource value: 0x7f05014c
			public const int participants_may_continue_to_change_their_availability = 2131034444;
			
			// aapt resource value: 0x7f05010e
			public const int per_date = 2131034382;
			
			// aapt resource value: 0x7f05010f
			public const int per_participant = 2131034383;
			
			// aapt resource value: 0x7f050144
			public const int please_add_at_least_one_date_to_the_event = 2131034436;
			
			// aapt resource value: 0x7f050145
			public const int please_add_at_least_one_participant_to_the_event = 2131034437;
			
			// aapt resource value: 0x7f050172
			public const int please_add_at_least_two_participants = 2131034482;
			
			// aapt resource value: 0x7f0501f0
			public const int please_click_on_the_link_in_the_email_to_confirm_your_account = 2131034608;
			
			// aapt resource value: 0x7f0501f1
			public const int please_click_on_the_link_in_the_email_to_set_up_a_new_password = 2131034609;
			
			// aapt resource value: 0x7f05015b
			public const int please_enter_a_comment = 2131034459;
			
			// aapt resource value: 0x7f050158
			public const int please_enter_the_email_address_of_the_participant = 2131034456;
			
			// aapt resource value: 0x7f050157
			public const int please_enter_the_name_of_the_participant = 2131034455;
			
			// aapt resource value: 0x7f050142
			public const int please_enter_the_title_of_the_event = 2131034434;
			
			// aapt resource value: 0x7f0501ee
			public const int please_enter_your_email_address_below_and_you_will_recieve_an_email_from_us_with_instructions_on_how = 2131034606;
			
			// aapt resource value: 0x7f050143
			public const int please_enter_your_name = 2131034435;
			
			// aapt resource value: 0x7f0500c4
			public const int please_go_to_settings_app_privacy_calendars_and_enable_application = 2131034308;
			
			// aapt resource value: 0x7f0500c5
			public const int please_go_to_settings_app_privacy_contacts_and_enable_application = 2131034309;
			
			// aapt resource value: 0x7f050208
			public const int please_restart_application_for_the_changes_to_take_effect = 2131034632;
			
			// aapt resource value: 0x7f0501d6
			public const int please_select_a_date = 2131034582;
			
			// aapt resource value: 0x7f0501d7
			public const int please_select_a_participant = 2131034583;
			
			// aapt resource value: 0x7f050210
			public const int please_select_an_end_date_that_occures_after_the_start_date = 2131034640;
			
			// aapt resource value: 0x7f0501fd
			public const int please_specify_your_availability_for_all_alternatives = 2131034621;
			
			// aapt resource value: 0x7f050146
			public const int please_verify_the_event_has_at_least_one_participant = 2131034438;
			
			// aapt resource value: 0x7f050204
			public const int plus = 2131034628;
			
			// aapt resource value: 0x7f050202
			public const int plus_subscription = 2131034626;
			
			// aapt resource value: 0x7f0501a3
			public const int powered_by = 2131034531;
			
			// aapt resource value: 0x7f050138
			public const int press_the_button_below_to_continue = 2131034424;
			
			// aapt resource value: 0x7f0501a9
			public const int question_comment_about_application = 2131034537;
			
			// aapt resource value: 0x7f0500f3
			public const int quick_selection_participants = 2131034355;
			
			// aapt resource value: 0x7f0501b7
			public const int rate_app = 2131034551;
			
			// aapt resource value: 0x7f0501a7
			public const int rate_in_app_store = 2131034535;
			
			// aapt resource value: 0x7f05000b
			public const int rate_no_thanks = 2131034123;
			
			// aapt resource value: 0x7f05000a
			public const int rate_now = 2131034122;
			
			// aapt resource value: 0x7f050032
			public const int rate_now_88f1d99c87f609eda22e6758044cd298 = 2131034162;
			
			// aapt resource value: 0x7f05000c
			public const int rate_remind_me_later = 2131034124;
			
			// aapt resource value: 0x7f0500d3
			public const int rate_us_in_the_app_store = 2131034323;
			
			// aapt resource value: 0x7f05006c
			public const int receive_responses = 2131034220;
			
			// aapt resource value: 0x7f050034
			public const int remind_me_later = 2131034164;
			
			// aapt resource value: 0x7f05019d
			public const int remove_the_calendar_feed = 2131034525;
			
			// aapt resource value: 0x7f05019e
			public const int remove_the_calendar_feed_go_to_settings_mail_contacts_calendars_subscribed_calendars_select_applicat = 2131034526;
			
			// aapt resource value: 0x7f05013d
			public const int save_and_send = 2131034429;
			
			// aapt resource value: 0x7f05013c
			public const int save_as_concept = 2131034428;
			
			// aapt resource value: 0x7f05011c
			public const int save_the_event_as_a_concept = 2131034396;
			
			// aapt resource value: 0x7f050178
			public const int select_a_date = 2131034488;
			
			// aapt resource value: 0x7f050179
			public const int select_a_location = 2131034489;
			
			// aapt resource value: 0x7f05017a
			public const int select_a_valid_location = 2131034490;
			
			// aapt resource value: 0x7f0501c2
			public const int select_activity = 2131034562;
			
			// aapt resource value: 0x7f050044
			public const int select_calendar = 2131034180;
			
			// aapt resource value: 0x7f0501c8
			public const int select_duration = 2131034568;
			
			// aapt resource value: 0x7f0501bf
			public const int send_additional_invitations = 2131034559;
			
			// aapt resource value: 0x7f05020e
			public const int send_email_again = 2131034638;
			
			// aapt resource value: 0x7f0500d4
			public const int send_invitations = 2131034324;
			
			// aapt resource value: 0x7f0501da
			public const int send_me_a_message_after_a_response = 2131034586;
			
			// aapt resource value: 0x7f0500f1
			public const int send_message = 2131034353;
			
			// aapt resource value: 0x7f050110
			public const int set_final_date = 2131034384;
			
			// aapt resource value: 0x7f050125
			public const int set_the_final_date = 2131034405;
			
			// aapt resource value: 0x7f050072
			public const int settings_app = 2131034226;
			
			// aapt resource value: 0x7f05002e
			public const int share_event = 2131034158;
			
			// aapt resource value: 0x7f0501b9
			public const int show_full_overview = 2131034553;
			
			// aapt resource value: 0x7f0501ba
			public const int show_hidden_invitations = 2131034554;
			
			// aapt resource value: 0x7f0501e0
			public const int show_options = 2131034592;
			
			// aapt resource value: 0x7f050058
			public const int sign_out = 2131034200;
			
			// aapt resource value: 0x7f0501f3
			public const int sign_up = 2131034611;
			
			// aapt resource value: 0x7f0501f7
			public const int sign_up_with_email = 2131034615;
			
			// aapt resource value: 0x7f0501f4
			public const int sign_up_with_facebook = 2131034612;
			
			// aapt resource value: 0x7f0501f5
			public const int sign_up_with_google = 2131034613;
			
			// aapt resource value: 0x7f0500cd
			public const int single_event = 2131034317;
			
			// aapt resource value: 0x7f05009c
			public const int so_you_can_attach_photos_to_your_events_in_application = 2131034268;
			
			// aapt resource value: 0x7f05009e
			public const int so_you_can_attach_voice_memos_to_your_events_in_application = 2131034270;
			
			// aapt resource value: 0x7f05009d
			public const int so_you_can_send_and_receive_events_with_bluetooth_in_application = 2131034269;
			
			// aapt resource value: 0x7f05009a
			public const int so_you_can_view_edit_and_create_new_events_in_application = 2131034266;
			
			// aapt resource value: 0x7f0500a0
			public const int so_you_can_view_edit_and_create_new_reminders_in_application = 2131034272;
			
			// aapt resource value: 0x7f05009b
			public const int so_you_can_view_travel_time_info_to_events_in_application = 2131034267;
			
			// aapt resource value: 0x7f05009f
			public const int so_you_can_view_your_health_statistics_in_application = 2131034271;
			
			// aapt resource value: 0x7f0500a2
			public const int sort_by = 2131034274;
			
			// aapt resource value: 0x7f0500c0
			public const int specify_availability = 2131034304;
			
			// aapt resource value: 0x7f050151
			public const int specify_end = 2131034449;
			
			// aapt resource value: 0x7f0500d0
			public const int stay_in_touch = 2131034320;
			
			// aapt resource value: 0x7f0500c9
			public const int subscribe_to = 2131034313;
			
			// aapt resource value: 0x7f0500ca
			public const int subscribe_to_2cb44adeb73cc95c774b24895e042676 = 2131034314;
			
			// aapt resource value: 0x7f05019f
			public const int subscribe_to_calendar_feed = 2131034527;
			
			// aapt resource value: 0x7f050005
			public const int subscription_calendars = 2131034117;
			
			// aapt resource value: 0x7f050220
			public const int swipe_to_the_left_for_the_next_alternative = 2131034656;
			
			// aapt resource value: 0x7f0501fc
			public const int swipe_to_the_left_for_the_next_date = 2131034620;
			
			// aapt resource value: 0x7f050022
			public const int text = 2131034146;
			
			// aapt resource value: 0x7f050196
			public const int the_appointment_cannot_be_found_please_contact_the_organizer_for_more_information = 2131034518;
			
			// aapt resource value: 0x7f050184
			public const int the_appointment_has_been_deleted = 2131034500;
			
			// aapt resource value: 0x7f050109
			public const int the_date_has_been_added = 2131034377;
			
			// aapt resource value: 0x7f050114
			public const int the_date_has_been_closed = 2131034388;
			
			// aapt resource value: 0x7f050115
			public const int the_date_has_been_opened = 2131034389;
			
			// aapt resource value: 0x7f05005d
			public const int the_event_has_been_cancelled = 2131034205;
			
			// aapt resource value: 0x7f050132
			public const int the_event_has_been_deleted = 2131034418;
			
			// aapt resource value: 0x7f05010d
			public const int the_event_has_been_saved = 2131034381;
			
			// aapt resource value: 0x7f050159
			public const int the_event_has_been_saved_and_the_invitations_have_been_sent = 2131034457;
			
			// aapt resource value: 0x7f050141
			public const int the_event_has_been_saved_as_concept = 2131034433;
			
			// aapt resource value: 0x7f05015a
			public const int the_event_is_updated = 2131034458;
			
			// aapt resource value: 0x7f050119
			public const int the_events_cant_be_loaded = 2131034393;
			
			// aapt resource value: 0x7f050112
			public const int the_final_date_and_the_location_has_been_set_and_the_participants_have_been_notified = 2131034386;
			
			// aapt resource value: 0x7f050111
			public const int the_final_date_has_been_set_and_the_participants_have_been_notified = 2131034385;
			
			// aapt resource value: 0x7f0500ef
			public const int the_message_has_been_sent_to_the_selected_participants = 2131034351;
			
			// aapt resource value: 0x7f05010a
			public const int the_participant_has_been_added = 2131034378;
			
			// aapt resource value: 0x7f050150
			public const int the_selected_date_has_already_been_added = 2131034448;
			
			// aapt resource value: 0x7f050113
			public const int the_selected_participants_are_scheduled_for_the_date_and_have_been_notified = 2131034387;
			
			// aapt resource value: 0x7f05006a
			public const int the_website_website_and_application_app_make_it_easy = 2131034218;
			
			// aapt resource value: 0x7f0501ed
			public const int there_is_no_existing_account_for_this_email_address = 2131034605;
			
			// aapt resource value: 0x7f05020c
			public const int theres_an_email_sent_to = 2131034636;
			
			// aapt resource value: 0x7f0501bd
			public const int this_comment_was_removed_by_the_organizer = 2131034557;
			
			// aapt resource value: 0x7f050156
			public const int this_contact_has_already_been_added = 2131034454;
			
			// aapt resource value: 0x7f0501e3
			public const int time_slots = 2131034595;
			
			// aapt resource value: 0x7f050167
			public const int unlink_email_address = 2131034471;
			
			// aapt resource value: 0x7f05013e
			public const int update_event = 2131034430;
			
			// aapt resource value: 0x7f0501a1
			public const int upgrade_your_account = 2131034529;
			
			// aapt resource value: 0x7f0500c6
			public const int verify_your_availability_in_your_calendar = 2131034310;
			
			// aapt resource value: 0x7f050068
			public const int website_makes_it_easy = 2131034216;
			
			// aapt resource value: 0x7f050031
			public const int were_curious_what_you_think_of_this_app_would_you_like_to_give_us_a_rating = 2131034161;
			
			// aapt resource value: 0x7f05019b
			public const int what_is_a_calendar_feed = 2131034523;
			
			// aapt resource value: 0x7f05006e
			public const int when_a_participant_has_responded_you_will_receive_a_notification = 2131034222;
			
			// aapt resource value: 0x7f050070
			public const int when_everyone_has_responded_or_there_are_enough_responses_to_make_a_choice_you_can_set_the_final_dat = 2131034224;
			
			// aapt resource value: 0x7f0501a0
			public const int why_upgrade = 2131034528;
			
			// aapt resource value: 0x7f05010b
			public const int x_participants_have_been_added = 2131034379;
			
			// aapt resource value: 0x7f0500d7
			public const int you_assign_one_or_more_participants_per_date = 2131034327;
			
			// aapt resource value: 0x7f05008b
			public const int you_can_give_application_access_in_device_settings_app_displayname_apprefresh = 2131034251;
			
			// aapt resource value: 0x7f050093
			public const int you_can_give_application_access_in_device_settings_app_displayname_bluetooth = 2131034259;
			
			// aapt resource value: 0x7f050083
			public const int you_can_give_application_access_in_device_settings_app_displayname_calendars = 2131034243;
			
			// aapt resource value: 0x7f05008d
			public const int you_can_give_application_access_in_device_settings_app_displayname_camera = 2131034253;
			
			// aapt resource value: 0x7f050085
			public const int you_can_give_application_access_in_device_settings_app_displayname_contacts = 2131034245;
			
			// aapt resource value: 0x7f050097
			public const int you_can_give_application_access_in_device_settings_app_displayname_health = 2131034263;
			
			// aapt resource value: 0x7f050089
			public const int you_can_give_application_access_in_device_settings_app_displayname_location = 2131034249;
			
			// aapt resource value: 0x7f050095
			public const int you_can_give_application_access_in_device_settings_app_displayname_microphone = 2131034261;
			
			// aapt resource value: 0x7f05008f
			public const int you_can_give_application_access_in_device_settings_app_displayname_mobiledata = 2131034255;
			
			// aapt resource value: 0x7f050087
			public const int you_can_give_application_access_in_device_settings_app_displayname_notifications = 2131034247;
			
			// aapt resource value: 0x7f050091
			public const int you_can_give_application_access_in_device_settings_app_displayname_photos = 2131034257;
			
			// aapt resource value: 0x7f050099
			public const int you_can_give_application_access_in_device_settings_app_displayname_reminders = 2131034265;
			
			// aapt resource value: 0x7f050130
			public const int you_can_register_to_a_maximum_of = 2131034416;
			
			// aapt resource value: 0x7f0500d8
			public const int you_determine_and_limit_the_attendance_and_do_not_pick_a_date = 2131034328;
			
			// aapt resource value: 0x7f0500bd
			public const int you_havent_specified_your_availability_yet = 2131034301;
			
			// aapt resource value: 0x7f0500be
			public const int you_havent_specified_your_subscription_yet = 2131034302;
			
			// aapt resource value: 0x7f0500d6
			public const int you_pick_one_date_for_all_participants = 2131034326;
			
			// aapt resource value: 0x7f05017e
			public const int your_account_is_removed = 2131034494;
			
			// aapt resource value: 0x7f05017d
			public const int your_account_isnt_activated = 2131034493;
			
			// aapt resource value: 0x7f050106
			public const int your_availability_and_location_preferences_has_been_saved = 2131034374;
			
			// aapt resource value: 0x7f05018a
			public const int your_availability_can_not_be_changed_if_the_event_is_completed = 2131034506;
			
			// aapt resource value: 0x7f050105
			public const int your_availability_has_been_saved = 2131034373;
			
			// aapt resource value: 0x7f050107
			public const int your_comment_has_been_added = 2131034375;
			
			// aapt resource value: 0x7f050108
			public const int your_comment_has_been_updated = 2131034376;
			
			// aapt resource value: 0x7f0501d4
			public const int your_credentials_are_invalid = 2131034580;
			
			// aapt resource value: 0x7f0500d5
			public const int your_friends_dont_need_the_application_app_to_respond = 2131034325;
			
			// aapt resource value: 0x7f0501be
			public const int your_invitations_have_been_sent_to = 2131034558;
			
			// aapt resource value: 0x7f0501d9
			public const int your_location_preferences_have_been_saved = 2131034585;
			
			// aapt resource value: 0x7f050174
			public const int your_login_session_is_invalid_you_are_logged_out = 2131034484;
			
			// aapt resource value: 0x7f050148
			public const int your_name = 2131034440;
			
			// aapt resource value: 0x7f0501d5
			public const int your_name_and_email_address = 2131034581;
			
			// aapt resource value: 0x7f0501aa
			public const int your_question_comment_has_been_sent = 2131034538;
			
			// aapt resource value: 0x7f050104
			public const int your_registration_has_been_saved = 2131034372;
			
			// aapt resource value: 0x7f050171
			public const int your_registration_has_not_been_confirmed_yet = 2131034481;
			
			static String ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String ()
			{
			}
			// aapt resource value: 0x7f050221
			public const int AddAnotherContact = 2131034657;
			
			// aapt resource value: 0x7f050222
			public const int AddGroup = 2131034658;
			
			// aapt resource value: 0x7f050223
			public const int AddressBook = 2131034659;
			
			// aapt resource value: 0x7f050224
			public const int AddressBookAddGroup = 2131034660;
			
			// aapt resource value: 0x7f050225
			public const int AlertDialogNo = 2131034661;
			
			// aapt resource value: 0x7f050226
			public const int AlertDialogYes = 2131034662;
			
			// aapt resource value: 0x7f050227
			public const int AllDay = 2131034663;
			
			// aapt resource value: 0x7f050228
			public const int AlreadyHaveAnAccount = 2131034664;
			
			// aapt resource value: 0x7f050229
			public const int App_Save = 2131034665;
			
			// aapt resource value: 0x7f05022a
			public const int AreYouSure = 2131034666;
			
			// aapt resource value: 0x7f05022b
			public const int CalendarTitle = 2131034667;
			
			// aapt resource value: 0x7f05022c
			public const int Calender = 2131034668;
			
			// aapt resource value: 0x7f05022d
			public const int CategoryChoose = 2131034669;
			
			// aapt resource value: 0x7f05022e
			public const int ChangeUser = 2131034670;
			
			// aapt resource value: 0x7f05022f
			public const int ConfirmationMessage_FragmentWrapper_Cancel = 2131034671;
			
			// aapt resource value: 0x7f050230
			public const int ConfirmationMessage_FragmentWrapper_Ok = 2131034672;
			
			// aapt resource value: 0x7f050231
			public const int ConfirmationRemove = 2131034673;
			
			// aapt resource value: 0x7f050232
			public const int Copied = 2131034674;
			
			// aapt resource value: 0x7f050233
			public const int CreateAPoll = 2131034675;
			
			// aapt resource value: 0x7f050234
			public const int DatesHeader = 2131034676;
			
			// aapt resource value: 0x7f050235
			public const int DatesLabel = 2131034677;
			
			// aapt resource value: 0x7f050236
			public const int Day = 2131034678;
			
			// aapt resource value: 0x7f050237
			public const int DeleteEvent = 2131034679;
			
			// aapt resource value: 0x7f050238
			public const int DeleteEventMessageDeleteEvenThisEventQuestion = 2131034680;
			
			// aapt resource value: 0x7f050239
			public const int DiscardEventConfirmationMessage = 2131034681;
			
			// aapt resource value: 0x7f05023a
			public const int DontHaveAnAccount = 2131034682;
			
			// aapt resource value: 0x7f05023b
			public const int EditContactRemoveQuestion = 2131034683;
			
			// aapt resource value: 0x7f05023c
			public const int EditContactRemoveQuestionTitle = 2131034684;
			
			// aapt resource value: 0x7f05023d
			public const int EditContacts = 2131034685;
			
			// aapt resource value: 0x7f05023e
			public const int EditGroup = 2131034686;
			
			// aapt resource value: 0x7f05023f
			public const int EditGroupDeleteQuestion = 2131034687;
			
			// aapt resource value: 0x7f050240
			public const int EditGroupDeleteQuestionTitle = 2131034688;
			
			// aapt resource value: 0x7f050241
			public const int EmailAddress = 2131034689;
			
			// aapt resource value: 0x7f050242
			public const int EmailSubject = 2131034690;
			
			// aapt resource value: 0x7f050243
			public const int EmailText = 2131034691;
			
			// aapt resource value: 0x7f050244
			public const int ErrorTitleText = 2131034692;
			
			// aapt resource value: 0x7f050245
			public const int EventListTitle = 2131034693;
			
			// aapt resource value: 0x7f050246
			public const int EventLocationDetail_Title = 2131034694;
			
			// aapt resource value: 0x7f050247
			public const int FirstText = 2131034695;
			
			// aapt resource value: 0x7f050248
			public const int GeneralAreYouSureQuestion = 2131034696;
			
			// aapt resource value: 0x7f050249
			public const int GeneralNo = 2131034697;
			
			// aapt resource value: 0x7f05024a
			public const int GeneralYes = 2131034698;
			
			// aapt resource value: 0x7f05024b
			public const int GroupNameLabel = 2131034699;
			
			// aapt resource value: 0x7f05024c
			public const int GroupsLabel = 2131034700;
			
			// aapt resource value: 0x7f05024d
			public const int HoursIndicator = 2131034701;
			
			// aapt resource value: 0x7f05024e
			public const int IndividualsLabel = 2131034702;
			
			// aapt resource value: 0x7f05024f
			public const int InvitationMessage = 2131034703;
			
			// aapt resource value: 0x7f050250
			public const int IsEasyToUse = 2131034704;
			
			// aapt resource value: 0x7f050251
			public const int LoginWithFacebook = 2131034705;
			
			// aapt resource value: 0x7f050252
			public const int LoginWithGoogle = 2131034706;
			
			// aapt resource value: 0x7f050253
			public const int Login_EmailAddressIntro = 2131034707;
			
			// aapt resource value: 0x7f050254
			public const int Main_Tabtitle_Settings = 2131034708;
			
			// aapt resource value: 0x7f050255
			public const int MinutesIndicator = 2131034709;
			
			// aapt resource value: 0x7f050256
			public const int NameLabel = 2131034710;
			
			// aapt resource value: 0x7f050257
			public const int NewAppointmentTitle = 2131034711;
			
			// aapt resource value: 0x7f050258
			public const int Ok = 2131034712;
			
			// aapt resource value: 0x7f050259
			public const int OrInviteFriendsWith = 2131034713;
			
			// aapt resource value: 0x7f05025a
			public const int Others = 2131034714;
			
			// aapt resource value: 0x7f05025b
			public const int ParticipantAdded = 2131034715;
			
			// aapt resource value: 0x7f05025c
			public const int ParticipantsAddressbook = 2131034716;
			
			// aapt resource value: 0x7f05025d
			public const int ParticipantsReceivingInvitePoll = 2131034717;
			
			// aapt resource value: 0x7f05025e
			public const int ParticipantsZenririaAddressbook = 2131034718;
			
			// aapt resource value: 0x7f05025f
			public const int QuestionRemove = 2131034719;
			
			// aapt resource value: 0x7f050260
			public const int ScheduleTournament = 2131034720;
			
			// aapt resource value: 0x7f050261
			public const int ScreenLoginConfirmationTitle = 2131034721;
			
			// aapt resource value: 0x7f050262
			public const int SecondText = 2131034722;
			
			// aapt resource value: 0x7f050263
			public const int SelectDates = 2131034723;
			
			// aapt resource value: 0x7f050264
			public const int SendEmail = 2131034724;
			
			// aapt resource value: 0x7f050265
			public const int SetAvailabilityActivity_Matrix_Label_1 = 2131034725;
			
			// aapt resource value: 0x7f050266
			public const int SetAvailabilityActivity_Matrix_Label_2 = 2131034726;
			
			// aapt resource value: 0x7f050267
			public const int SetAvailabilityActivity_Simple_Label_1 = 2131034727;
			
			// aapt resource value: 0x7f050268
			public const int SetAvailabilityActivity_Simple_Label_2 = 2131034728;
			
			// aapt resource value: 0x7f050269
			public const int SetEvent_Attend = 2131034729;
			
			// aapt resource value: 0x7f05026a
			public const int SetEvent_Schedule_Close = 2131034730;
			
			// aapt resource value: 0x7f05026b
			public const int SetEvent_Schedule_Open = 2131034731;
			
			// aapt resource value: 0x7f05026c
			public const int SetEvent_Schedule_Select = 2131034732;
			
			// aapt resource value: 0x7f05026d
			public const int SetEvent_Schedule_SetDate = 2131034733;
			
			// aapt resource value: 0x7f05026e
			public const int SetEvent_Select = 2131034734;
			
			// aapt resource value: 0x7f05026f
			public const int Signup = 2131034735;
			
			// aapt resource value: 0x7f050270
			public const int Submit = 2131034736;
			
			// aapt resource value: 0x7f050271
			public const int ThirdText = 2131034737;
			
			// aapt resource value: 0x7f050272
			public const int WaitForResponses = 2131034738;
			
			// aapt resource value: 0x7f050273
			public const int ZenriRiaWantsToKnowEmail = 2131034739;
			
			// aapt resource value: 0x7f050274
			public const int Zenriria = 2131034740;
			
			// aapt resource value: 0x7f050275
			public const int account = 2131034741;
			
			// aapt resource value: 0x7f050276
			public const int addparticipants = 2131034742;
			
			// aapt resource value: 0x7f050277
			public const int authorizationtokeninvalid = 2131034743;
			
			// aapt resource value: 0x7f050278
			public const int btn_add = 2131034744;
			
			// aapt resource value: 0x7f050279
			public const int btn_update = 2131034745;
			
			// aapt resource value: 0x7f05027a
			public const int cancel = 2131034746;
			
			// aapt resource value: 0x7f05027b
			public const int choosefavorite = 2131034747;
			
			// aapt resource value: 0x7f05027c
			public const int contactnotfound = 2131034748;
			
			// aapt resource value: 0x7f05027d
			public const int create_event_activity_title = 2131034749;
			
			// aapt resource value: 0x7f05027e
			public const int dateisfull = 2131034750;
			
			// aapt resource value: 0x7f05027f
			public const int doubletaptextaddingcalendareventsinstruction = 2131034751;
			
			// aapt resource value: 0x7f050280
			public const int edit_event_title = 2131034752;
			
			// aapt resource value: 0x7f050281
			public const int edit_yourself = 2131034753;
			
			// aapt resource value: 0x7f050282
			public const int edittextaddingcalendareventsinstruction = 2131034754;
			
			// aapt resource value: 0x7f050283
			public const int emailaddressalreadyexists = 2131034755;
			
			// aapt resource value: 0x7f050284
			public const int emailaddressnotfound = 2131034756;
			
			// aapt resource value: 0x7f050285
			public const int ev_participant_added_groups = 2131034757;
			
			// aapt resource value: 0x7f050286
			public const int event_cancel_confirmation = 2131034758;
			
			// aapt resource value: 0x7f050287
			public const int event_cancel_title = 2131034759;
			
			// aapt resource value: 0x7f050288
			public const int event_date_title = 2131034760;
			
			// aapt resource value: 0x7f050289
			public const int event_detail_participant = 2131034761;
			
			// aapt resource value: 0x7f05028a
			public const int event_edit_step_date_time_header = 2131034762;
			
			// aapt resource value: 0x7f05028b
			public const int event_edit_title = 2131034763;
			
			// aapt resource value: 0x7f05028c
			public const int event_option_details = 2131034764;
			
			// aapt resource value: 0x7f05028d
			public const int event_option_period = 2131034765;
			
			// aapt resource value: 0x7f05028e
			public const int event_remove_title = 2131034766;
			
			// aapt resource value: 0x7f05028f
			public const int event_remove_warning = 2131034767;
			
			// aapt resource value: 0x7f050290
			public const int event_title_date = 2131034768;
			
			// aapt resource value: 0x7f050291
			public const int eventnotsent = 2131034769;
			
			// aapt resource value: 0x7f050292
			public const int extra_message_title = 2131034770;
			
			// aapt resource value: 0x7f050293
			public const int extra_msg_text = 2131034771;
			
			// aapt resource value: 0x7f050294
			public const int extra_msg_type_general = 2131034772;
			
			// aapt resource value: 0x7f050295
			public const int extra_msg_type_reminder = 2131034773;
			
			// aapt resource value: 0x7f050296
			public const int extra_msg_type_updated_info = 2131034774;
			
			// aapt resource value: 0x7f050297
			public const int firstaddonlyinstruction = 2131034775;
			
			// aapt resource value: 0x7f050298
			public const int general_cancel = 2131034776;
			
			// aapt resource value: 0x7f050299
			public const int general_event = 2131034777;
			
			// aapt resource value: 0x7f05029a
			public const int general_ok = 2131034778;
			
			// aapt resource value: 0x7f05029b
			public const int global_cancel = 2131034779;
			
			// aapt resource value: 0x7f05029c
			public const int global_remove = 2131034780;
			
			// aapt resource value: 0x7f05029d
			public const int groupinuse = 2131034781;
			
			// aapt resource value: 0x7f05029e
			public const int groupnotfound = 2131034782;
			
			// aapt resource value: 0x7f05029f
			public const int information = 2131034783;
			
			// aapt resource value: 0x7f0502a0
			public const int invalidpassword = 2131034784;
			
			// aapt resource value: 0x7f0502a1
			public const int invalidrequest = 2131034785;
			
			// aapt resource value: 0x7f0502a2
			public const int invalidscore = 2131034786;
			
			// aapt resource value: 0x7f0502a3
			public const int logout = 2131034787;
			
			// aapt resource value: 0x7f0502a4
			public const int logout_question = 2131034788;
			
			// aapt resource value: 0x7f0502a5
			public const int maxperparticipantexceeded = 2131034789;
			
			// aapt resource value: 0x7f0502a6
			public const int messagenotfound = 2131034790;
			
			// aapt resource value: 0x7f0502a7
			public const int moveinstruction = 2131034791;
			
			// aapt resource value: 0x7f0502a8
			public const int nextx = 2131034792;
			
			// aapt resource value: 0x7f0502a9
			public const int no = 2131034793;
			
			// aapt resource value: 0x7f0502aa
			public const int ok = 2131034794;
			
			// aapt resource value: 0x7f0502ab
			public const int participant_title = 2131034795;
			
			// aapt resource value: 0x7f0502ac
			public const int participants_title = 2131034796;
			
			// aapt resource value: 0x7f0502ad
			public const int planner_title = 2131034797;
			
			// aapt resource value: 0x7f0502ae
			public const int planner_today = 2131034798;
			
			// aapt resource value: 0x7f0502af
			public const int potentialtimes = 2131034799;
			
			// aapt resource value: 0x7f0502b0
			public const int primaryemailaddresscannotberemoved = 2131034800;
			
			// aapt resource value: 0x7f0502b1
			public const int remove = 2131034801;
			
			// aapt resource value: 0x7f0502b2
			public const int remove_email_address = 2131034802;
			
			// aapt resource value: 0x7f0502b3
			public const int remove_email_address_question = 2131034803;
			
			// aapt resource value: 0x7f0502b4
			public const int search = 2131034804;
			
			// aapt resource value: 0x7f0502b5
			public const int settings = 2131034805;
			
			// aapt resource value: 0x7f0502b6
			public const int singletaptextaddingcalendareventsinstruction = 2131034806;
			
			// aapt resource value: 0x7f0502b7
			public const int step_save_event = 2131034807;
			
			// aapt resource value: 0x7f0502b8
			public const int step_send_event = 2131034808;
			
			// aapt resource value: 0x7f0502b9
			public const int support = 2131034809;
			
			// aapt resource value: 0x7f0502ba
			public const int templates_category_title = 2131034810;
			
			// aapt resource value: 0x7f0502bb
			public const int tit_edit_event_category = 2131034811;
			
			// aapt resource value: 0x7f0502bc
			public const int tit_edit_event_dates = 2131034812;
			
			// aapt resource value: 0x7f0502bd
			public const int tit_eventedit_participant_group = 2131034813;
			
			// aapt resource value: 0x7f0502be
			public const int yes = 2131034814;
			
			public const int Address = 2131034815;
			
			public const int DateStepTypeParticipantText = 2131034816;
			
			public const int DateStepTypePerDateMax = 2131034817;
			
			public const int DateStepTypePerParticipantMax = 2131034818;
			
			public const int DateStepTypeSubscriptionText = 2131034819;
			
			public const int DateText = 2131034820;
			
			public const int EventEditStepType = 2131034821;
			
			public const int EventEditSubscriptionCountHeader = 2131034822;
			
			public const int SaveChangesConfirmation = 2131034823;
			
			public const int YesAndSaveTheConcept = 2131034824;
			
			public const int YouNeedToInvite = 2131034825;
			
			public const int CancelWithoutSaving = 2131034826;
			
			public const int AllowReactionsAfterEndDate = 2131034827;
			
			public const int HideMoreOptions = 2131034828;
			
			public const int HideParticipantsFromOtherParticipants = 2131034829;
			
			public const int NotifyMeForEachReaction = 2131034830;
			
			public const int ParticipantsMayChangeTheirAvailability = 2131034831;
			
			public const int ShowMoreOptions = 2131034832;
			
			public const int AccountRefreshed = 2131034833;
			
			public const int EmailAddressAdded = 2131034834;
			
			public const int EmailAddressChanged = 2131034835;
			
			public const int EmailAddressRemoved = 2131034836;
			
			public const int EventListRefreshed = 2131034837;
			
			public const int EventArchived = 2131034838;
			
			public const int EventRefreshed = 2131034839;
			
			public const int EventRemoved = 2131034840;
			
			public const int DateScheduled = 2131034841;
			
			public const int DateClosed = 2131034842;
			
			public const int DateOpened = 2131034843;
			
			public const int FinalDateSetToast = 2131034844;
			
			public const int EventCancelledToast = 2131034845;
			
			public const int ExtraMessageSent = 2131034846;
			
			public const int ContactAdded = 2131034847;
			
			public const int ContactChanged = 2131034848;
			
			public const int ContactRemoved = 2131034849;
			
			public const int GroupAdded = 2131034850;
			
			public const int GroupChanged = 2131034851;
			
			public const int GroupRemoved = 2131034852;
			
			public const int EventDateAdded = 2131034853;
			
			public const int EventSaved = 2131034854;
			
			public const int EventUpdated = 2131034855;
			
			public const int TalmetiaAlertTitle = 2131034856;
			
			public const int TalmetiaAlertMessage = 2131034857;
			
			public const int TalmetiaInstall = 2131034858;
			
			public const int LoginConfirmationIntro = 2131034859;
			
			public const int LoginConfirmationOtherAddress = 2131034860;
			
			public const int LoginConfirmationContinue = 2131034861;
			
		}
		
	}
}
#pragma warning restore 1591
