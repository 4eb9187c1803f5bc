#pragma warning disable 1591

namespace Zenriria {
	
	
	public partial class Resource {
		
		public Resource() {
		}
		
		public class Animator {
			
			// aapt resource value: 0x7f040000
			public const int slide_down_view = 2130968576;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f01000e
			public const int actionBarDivider = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int actionBarItemBackground = 2130771983;
			
			// aapt resource value: 0x7f01000d
			public const int actionBarSize = 2130771981;
			
			// aapt resource value: 0x7f01000b
			public const int actionBarSplitStyle = 2130771979;
			
			// aapt resource value: 0x7f01000a
			public const int actionBarStyle = 2130771978;
			
			// aapt resource value: 0x7f010007
			public const int actionBarTabBarStyle = 2130771975;
			
			// aapt resource value: 0x7f010006
			public const int actionBarTabStyle = 2130771974;
			
			// aapt resource value: 0x7f010008
			public const int actionBarTabTextStyle = 2130771976;
			
			// aapt resource value: 0x7f01000c
			public const int actionBarWidgetTheme = 2130771980;
			
			// aapt resource value: 0x7f01003a
			public const int actionButtonStyle = 2130772026;
			
			// aapt resource value: 0x7f010039
			public const int actionDropDownStyle = 2130772025;
			
			// aapt resource value: 0x7f010010
			public const int actionMenuTextAppearance = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int actionMenuTextColor = 2130771985;
			
			// aapt resource value: 0x7f010014
			public const int actionModeBackground = 2130771988;
			
			// aapt resource value: 0x7f010013
			public const int actionModeCloseButtonStyle = 2130771987;
			
			// aapt resource value: 0x7f010016
			public const int actionModeCloseDrawable = 2130771990;
			
			// aapt resource value: 0x7f010018
			public const int actionModePopupWindowStyle = 2130771992;
			
			// aapt resource value: 0x7f010017
			public const int actionModeShareDrawable = 2130771991;
			
			// aapt resource value: 0x7f010015
			public const int actionModeSplitBackground = 2130771989;
			
			// aapt resource value: 0x7f010012
			public const int actionModeStyle = 2130771986;
			
			// aapt resource value: 0x7f010009
			public const int actionOverflowButtonStyle = 2130771977;
			
			// aapt resource value: 0x7f01003f
			public const int actionSpinnerItemStyle = 2130772031;
			
			// aapt resource value: 0x7f010047
			public const int activatedBackgroundIndicator = 2130772039;
			
			// aapt resource value: 0x7f010046
			public const int activityChooserViewStyle = 2130772038;
			
			// aapt resource value: 0x7f010002
			public const int background = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int backgroundSplit = 2130771971;
			
			// aapt resource value: 0x7f01004f
			public const int backgroundStacked = 2130772047;
			
			// aapt resource value: 0x7f010019
			public const int buttonStyleSmall = 2130771993;
			
			// aapt resource value: 0x7f010050
			public const int customNavigationLayout = 2130772048;
			
			// aapt resource value: 0x7f01004a
			public const int displayOptions = 2130772042;
			
			// aapt resource value: 0x7f010005
			public const int divider = 2130771973;
			
			// aapt resource value: 0x7f010038
			public const int dividerVertical = 2130772024;
			
			// aapt resource value: 0x7f010048
			public const int dropDownHintAppearance = 2130772040;
			
			// aapt resource value: 0x7f01003c
			public const int dropDownListViewStyle = 2130772028;
			
			// aapt resource value: 0x7f01003e
			public const int dropdownListPreferredItemHeight = 2130772030;
			
			// aapt resource value: 0x7f01005f
			public const int expandActivityOverflowButtonDrawable = 2130772063;
			
			// aapt resource value: 0x7f010059
			public const int headerBackground = 2130772057;
			
			// aapt resource value: 0x7f010004
			public const int height = 2130771972;
			
			// aapt resource value: 0x7f01003b
			public const int homeAsUpIndicator = 2130772027;
			
			// aapt resource value: 0x7f010051
			public const int homeLayout = 2130772049;
			
			// aapt resource value: 0x7f010057
			public const int horizontalDivider = 2130772055;
			
			// aapt resource value: 0x7f01004d
			public const int icon = 2130772045;
			
			// aapt resource value: 0x7f010060
			public const int iconifiedByDefault = 2130772064;
			
			// aapt resource value: 0x7f010053
			public const int indeterminateProgressStyle = 2130772051;
			
			// aapt resource value: 0x7f01005e
			public const int initialActivityCount = 2130772062;
			
			// aapt resource value: 0x7f01005a
			public const int itemBackground = 2130772058;
			
			// aapt resource value: 0x7f01005c
			public const int itemIconDisabledAlpha = 2130772060;
			
			// aapt resource value: 0x7f010055
			public const int itemPadding = 2130772053;
			
			// aapt resource value: 0x7f010056
			public const int itemTextAppearance = 2130772054;
			
			// aapt resource value: 0x7f010045
			public const int listPopupWindowStyle = 2130772037;
			
			// aapt resource value: 0x7f010032
			public const int listPreferredItemHeightSmall = 2130772018;
			
			// aapt resource value: 0x7f010033
			public const int listPreferredItemPaddingLeft = 2130772019;
			
			// aapt resource value: 0x7f010034
			public const int listPreferredItemPaddingRight = 2130772020;
			
			// aapt resource value: 0x7f01004e
			public const int logo = 2130772046;
			
			// aapt resource value: 0x7f010049
			public const int navigationMode = 2130772041;
			
			// aapt resource value: 0x7f01003d
			public const int popupMenuStyle = 2130772029;
			
			// aapt resource value: 0x7f01005d
			public const int preserveIconSpacing = 2130772061;
			
			// aapt resource value: 0x7f010054
			public const int progressBarPadding = 2130772052;
			
			// aapt resource value: 0x7f010052
			public const int progressBarStyle = 2130772050;
			
			// aapt resource value: 0x7f010061
			public const int queryHint = 2130772065;
			
			// aapt resource value: 0x7f010024
			public const int searchAutoCompleteTextView = 2130772004;
			
			// aapt resource value: 0x7f010025
			public const int searchDropdownBackground = 2130772005;
			
			// aapt resource value: 0x7f01002f
			public const int searchResultListItemHeight = 2130772015;
			
			// aapt resource value: 0x7f010026
			public const int searchViewCloseIcon = 2130772006;
			
			// aapt resource value: 0x7f01002a
			public const int searchViewEditQuery = 2130772010;
			
			// aapt resource value: 0x7f01002b
			public const int searchViewEditQueryBackground = 2130772011;
			
			// aapt resource value: 0x7f010027
			public const int searchViewGoIcon = 2130772007;
			
			// aapt resource value: 0x7f010028
			public const int searchViewSearchIcon = 2130772008;
			
			// aapt resource value: 0x7f01002c
			public const int searchViewTextField = 2130772012;
			
			// aapt resource value: 0x7f01002d
			public const int searchViewTextFieldRight = 2130772013;
			
			// aapt resource value: 0x7f010029
			public const int searchViewVoiceIcon = 2130772009;
			
			// aapt resource value: 0x7f01001a
			public const int selectableItemBackground = 2130771994;
			
			// aapt resource value: 0x7f010023
			public const int spinnerDropDownItemStyle = 2130772003;
			
			// aapt resource value: 0x7f010022
			public const int spinnerItemStyle = 2130772002;
			
			// aapt resource value: 0x7f01004c
			public const int subtitle = 2130772044;
			
			// aapt resource value: 0x7f010001
			public const int subtitleTextStyle = 2130771969;
			
			// aapt resource value: 0x7f01001c
			public const int textAppearanceLargePopupMenu = 2130771996;
			
			// aapt resource value: 0x7f010035
			public const int textAppearanceListItemSmall = 2130772021;
			
			// aapt resource value: 0x7f010031
			public const int textAppearanceSearchResultSubtitle = 2130772017;
			
			// aapt resource value: 0x7f010030
			public const int textAppearanceSearchResultTitle = 2130772016;
			
			// aapt resource value: 0x7f01001e
			public const int textAppearanceSmall = 2130771998;
			
			// aapt resource value: 0x7f01001d
			public const int textAppearanceSmallPopupMenu = 2130771997;
			
			// aapt resource value: 0x7f01001f
			public const int textColorPrimary = 2130771999;
			
			// aapt resource value: 0x7f010020
			public const int textColorPrimaryDisableOnly = 2130772000;
			
			// aapt resource value: 0x7f010021
			public const int textColorPrimaryInverse = 2130772001;
			
			// aapt resource value: 0x7f01002e
			public const int textColorSearchUrl = 2130772014;
			
			// aapt resource value: 0x7f01004b
			public const int title = 2130772043;
			
			// aapt resource value: 0x7f010000
			public const int titleTextStyle = 2130771968;
			
			// aapt resource value: 0x7f010058
			public const int verticalDivider = 2130772056;
			
			// aapt resource value: 0x7f010041
			public const int windowActionBar = 2130772033;
			
			// aapt resource value: 0x7f010042
			public const int windowActionBarOverlay = 2130772034;
			
			// aapt resource value: 0x7f010043
			public const int windowActionModeOverlay = 2130772035;
			
			// aapt resource value: 0x7f01005b
			public const int windowAnimationStyle = 2130772059;
			
			// aapt resource value: 0x7f01001b
			public const int windowContentOverlay = 2130771995;
			
			// aapt resource value: 0x7f010036
			public const int windowMinWidthMajor = 2130772022;
			
			// aapt resource value: 0x7f010037
			public const int windowMinWidthMinor = 2130772023;
			
			// aapt resource value: 0x7f010040
			public const int windowNoTitle = 2130772032;
			
			// aapt resource value: 0x7f010044
			public const int windowSplitActionBar = 2130772036;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			// aapt resource value: 0x7f080000
			public const int abs__action_bar_embed_tabs = 2131230720;
			
			// aapt resource value: 0x7f080002
			public const int abs__action_bar_expanded_action_views_exclusive = 2131230722;
			
			// aapt resource value: 0x7f080004
			public const int abs__config_actionMenuItemAllCaps = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int abs__config_allowActionMenuItemTextWithIcon = 2131230725;
			
			// aapt resource value: 0x7f080003
			public const int abs__config_showMenuShortcutsWhenKeyboardPresent = 2131230723;
			
			// aapt resource value: 0x7f080001
			public const int abs__split_action_bar_is_narrow = 2131230721;
			
			// aapt resource value: 0x7f080006
			public const int ga_autoActivityTracking = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int ga_reportUncaughtExceptions = 2131230727;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f060016
			public const int abs__background_holo_dark = 2131099670;
			
			// aapt resource value: 0x7f060017
			public const int abs__background_holo_light = 2131099671;
			
			// aapt resource value: 0x7f06001a
			public const int abs__bright_foreground_disabled_holo_dark = 2131099674;
			
			// aapt resource value: 0x7f06001b
			public const int abs__bright_foreground_disabled_holo_light = 2131099675;
			
			// aapt resource value: 0x7f060018
			public const int abs__bright_foreground_holo_dark = 2131099672;
			
			// aapt resource value: 0x7f060019
			public const int abs__bright_foreground_holo_light = 2131099673;
			
			// aapt resource value: 0x7f06001c
			public const int abs__primary_text_disable_only_holo_dark = 2131099676;
			
			// aapt resource value: 0x7f06001d
			public const int abs__primary_text_disable_only_holo_light = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int abs__primary_text_holo_dark = 2131099678;
			
			// aapt resource value: 0x7f06001f
			public const int abs__primary_text_holo_light = 2131099679;
			
			// aapt resource value: 0x7f06000d
			public const int actionBarText = 2131099661;
			
			// aapt resource value: 0x7f060003
			public const int actionbar_title = 2131099651;
			
			// aapt resource value: 0x7f060014
			public const int add_item_text_color = 2131099668;
			
			// aapt resource value: 0x7f060010
			public const int background = 2131099664;
			
			// aapt resource value: 0x7f060015
			public const int banner_blue = 2131099669;
			
			// aapt resource value: 0x7f06000c
			public const int black = 2131099660;
			
			// aapt resource value: 0x7f060002
			public const int blue_button = 2131099650;
			
			// aapt resource value: 0x7f06000e
			public const int border = 2131099662;
			
			// aapt resource value: 0x7f060011
			public const int calendar_duration_background = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int zenriria_green = 2131099666;
			
			// aapt resource value: 0x7f060009
			public const int default_detail_color = 2131099657;
			
			// aapt resource value: 0x7f060007
			public const int default_text_color = 2131099655;
			
			// aapt resource value: 0x7f060005
			public const int drop_down_selected = 2131099653;
			
			// aapt resource value: 0x7f06000a
			public const int facebook = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int gray = 2131099659;
			
			// aapt resource value: 0x7f060006
			public const int green_selection = 2131099654;
			
			// aapt resource value: 0x7f060001
			public const int list_item_not_selected = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int list_item_selected = 2131099648;
			
			// aapt resource value: 0x7f060008
			public const int subtitle_text_color = 2131099656;
			
			// aapt resource value: 0x7f06000f
			public const int text_hint = 2131099663;
			
			// aapt resource value: 0x7f060013
			public const int drarofen_red = 2131099667;
			
			// aapt resource value: 0x7f060004
			public const int white = 2131099652;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
			// aapt resource value: 0x7f060020
			public const int appBlack = 2131099680;
			
			// aapt resource value: 0x7f060021
			public const int appGrayDark = 2131099681;
			
			// aapt resource value: 0x7f060022
			public const int appGrayLight = 2131099682;
			
			// aapt resource value: 0x7f060023
			public const int appWhite = 2131099683;
			
			// aapt resource value: 0x7f060024
			public const int gridLayoutColor = 2131099684;
			
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f070009
			public const int abs__action_bar_default_height = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int abs__action_bar_icon_vertical_padding = 2131165194;
			
			// aapt resource value: 0x7f07000e
			public const int abs__action_bar_subtitle_bottom_margin = 2131165198;
			
			// aapt resource value: 0x7f07000c
			public const int abs__action_bar_subtitle_text_size = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int abs__action_bar_subtitle_top_margin = 2131165197;
			
			// aapt resource value: 0x7f07000b
			public const int abs__action_bar_title_text_size = 2131165195;
			
			// aapt resource value: 0x7f07000f
			public const int abs__action_button_min_width = 2131165199;
			
			// aapt resource value: 0x7f070008
			public const int abs__config_prefDialogWidth = 2131165192;
			
			// aapt resource value: 0x7f070015
			public const int abs__dialog_min_width_major = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int abs__dialog_min_width_minor = 2131165206;
			
			// aapt resource value: 0x7f070012
			public const int abs__dropdownitem_icon_width = 2131165202;
			
			// aapt resource value: 0x7f070010
			public const int abs__dropdownitem_text_padding_left = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int abs__dropdownitem_text_padding_right = 2131165201;
			
			// aapt resource value: 0x7f070014
			public const int abs__search_view_preferred_width = 2131165204;
			
			// aapt resource value: 0x7f070013
			public const int abs__search_view_text_min_width = 2131165203;
			
			// aapt resource value: 0x7f070005
			public const int cell_detail_text = 2131165189;
			
			// aapt resource value: 0x7f070007
			public const int cell_double_text_height = 2131165191;
			
			// aapt resource value: 0x7f070004
			public const int cell_main_text = 2131165188;
			
			// aapt resource value: 0x7f070006
			public const int cell_single_text_height = 2131165190;
			
			// aapt resource value: 0x7f070003
			public const int default_row_height = 2131165187;
			
			// aapt resource value: 0x7f070000
			public const int logo_height = 2131165184;
			
			// aapt resource value: 0x7f070002
			public const int logo_margin_bottom = 2131165186;
			
			// aapt resource value: 0x7f070001
			public const int logo_margin_top = 2131165185;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ab_background_textured_drarofen_zenriria = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_bottom_solid_drarofen_zenriria = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_solid_drarofen_zenriria = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_stacked_solid_drarofen_zenriria = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ab_texture_tile_drarofen_zenriria = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ab_transparent_drarofen_zenriria = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int abs__ab_bottom_solid_dark_holo = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int abs__ab_bottom_solid_inverse_holo = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int abs__ab_bottom_solid_light_holo = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int abs__ab_bottom_transparent_dark_holo = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int abs__ab_bottom_transparent_light_holo = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int abs__ab_share_pack_holo_dark = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int abs__ab_share_pack_holo_light = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int abs__ab_solid_dark_holo = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int abs__ab_solid_light_holo = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int abs__ab_solid_shadow_holo = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int abs__ab_stacked_solid_dark_holo = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int abs__ab_stacked_solid_light_holo = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int abs__ab_stacked_transparent_dark_holo = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int abs__ab_stacked_transparent_light_holo = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int abs__ab_transparent_dark_holo = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int abs__ab_transparent_light_holo = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int abs__activated_background_holo_dark = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int abs__activated_background_holo_light = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int abs__btn_cab_done_default_holo_dark = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int abs__btn_cab_done_default_holo_light = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int abs__btn_cab_done_focused_holo_dark = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int abs__btn_cab_done_focused_holo_light = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int abs__btn_cab_done_holo_dark = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int abs__btn_cab_done_holo_light = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int abs__btn_cab_done_pressed_holo_dark = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int abs__btn_cab_done_pressed_holo_light = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int abs__cab_background_bottom_holo_dark = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int abs__cab_background_bottom_holo_light = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int abs__cab_background_top_holo_dark = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int abs__cab_background_top_holo_light = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int abs__ic_ab_back_holo_dark = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int abs__ic_ab_back_holo_light = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int abs__ic_cab_done_holo_dark = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int abs__ic_cab_done_holo_light = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int abs__ic_clear = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int abs__ic_clear_disabled = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int abs__ic_clear_holo_light = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int abs__ic_clear_normal = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int abs__ic_clear_search_api_disabled_holo_light = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int abs__ic_clear_search_api_holo_light = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int abs__ic_commit_search_api_holo_dark = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int abs__ic_commit_search_api_holo_light = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int abs__ic_go = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int abs__ic_go_search_api_holo_light = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int abs__ic_menu_moreoverflow_holo_dark = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int abs__ic_menu_moreoverflow_holo_light = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int abs__ic_menu_moreoverflow_normal_holo_dark = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int abs__ic_menu_moreoverflow_normal_holo_light = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int abs__ic_menu_share_holo_dark = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int abs__ic_menu_share_holo_light = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int abs__ic_search = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int abs__ic_search_api_holo_light = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int abs__ic_voice_search = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int abs__ic_voice_search_api_holo_light = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int abs__item_background_holo_dark = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int abs__item_background_holo_light = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int abs__list_activated_holo = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int abs__list_divider_holo_dark = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int abs__list_divider_holo_light = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int abs__list_focused_holo = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int abs__list_longpressed_holo = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int abs__list_pressed_holo_dark = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int abs__list_pressed_holo_light = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int abs__list_selector_background_transition_holo_dark = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int abs__list_selector_background_transition_holo_light = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int abs__list_selector_disabled_holo_dark = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int abs__list_selector_disabled_holo_light = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int abs__list_selector_holo_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int abs__list_selector_holo_light = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int abs__menu_dropdown_panel_holo_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int abs__menu_dropdown_panel_holo_light = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int abs__progress_bg_holo_dark = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int abs__progress_bg_holo_light = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int abs__progress_horizontal_holo_dark = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int abs__progress_horizontal_holo_light = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int abs__progress_medium_holo = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int abs__progress_primary_holo_dark = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int abs__progress_primary_holo_light = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int abs__progress_secondary_holo_dark = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int abs__progress_secondary_holo_light = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int abs__search_dropdown_dark = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int abs__search_dropdown_light = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int abs__spinner_48_inner_holo = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int abs__spinner_48_outer_holo = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int abs__spinner_ab_default_holo_dark = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int abs__spinner_ab_default_holo_light = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int abs__spinner_ab_disabled_holo_dark = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int abs__spinner_ab_disabled_holo_light = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int abs__spinner_ab_focused_holo_dark = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int abs__spinner_ab_focused_holo_light = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int abs__spinner_ab_holo_dark = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int abs__spinner_ab_holo_light = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int abs__spinner_ab_pressed_holo_dark = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int abs__spinner_ab_pressed_holo_light = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int abs__tab_indicator_ab_holo = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int abs__tab_selected_focused_holo = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int abs__tab_selected_holo = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int abs__tab_selected_pressed_holo = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int abs__tab_unselected_pressed_holo = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int abs__textfield_search_default_holo_dark = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int abs__textfield_search_default_holo_light = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int abs__textfield_search_right_default_holo_dark = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int abs__textfield_search_right_default_holo_light = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int abs__textfield_search_right_selected_holo_dark = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int abs__textfield_search_right_selected_holo_light = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int abs__textfield_search_selected_holo_dark = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int abs__textfield_search_selected_holo_light = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int abs__textfield_searchview_holo_dark = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int abs__textfield_searchview_holo_light = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int abs__textfield_searchview_right_holo_dark = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int abs__textfield_searchview_right_holo_light = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int abs__toast_frame = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int activity_border = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int add_icon = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int all_day_event_layout_background = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int animation_bottom_down = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int animation_bottom_up = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int arrow_calendar = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int arrow_down = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int arrow_left = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int arrow_next = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int arrow_right = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int arrow_right_disabled = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int arrow_up = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int availability_calendar_off = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int availability_calendar_on = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int availability_no = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int availability_no_selected = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int availability_no_unselected = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int availability_notresponded = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int availability_pick_pin_off = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int availability_prefernot = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int availability_prefernot_selected = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int availability_prefernot_unselected = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int availability_remark_selected = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int availability_remark_unselected = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int availability_subscription_selected = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int availability_subscription_unselected = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int availability_unknown = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int availability_unknown_selected = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int availability_unknown_selectedx = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int availability_unknown_unselected = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int availability_unknown_unselectedx = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int availability_yes = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int availability_yes_selected = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int availability_yes_selectedx = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int availability_yes_unselected = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int availability_yes_unselectedx = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int blue_button = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int blue_button_round_rect = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int blue_round_rectangle_large = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int btn_cab_done_default_drarofen_zenriria = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int btn_cab_done_focused_drarofen_zenriria = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int btn_cab_done_pressed_drarofen_zenriria = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int btn_cab_done_drarofen_zenriria = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int bullit_button = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int cab_background_bottom_drarofen_zenriria = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int cab_background_top_drarofen_zenriria = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int calendar = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int calendar_dashed_line = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int calendar_zenriria_event_background = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int calendar_zenriria_occurrence_background = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int calendar_device_event_all_day_background = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int calendar_device_event_background = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int calendar_duration_times_background = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int calendar_new_zenriria_background = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int calendar_rectangle_border = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int calendar_drarofen_occurrence_background = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int category_activity = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int category_calendar = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int category_drink = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int category_eat = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int category_event = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int category_meeting = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int category_party = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int category_sport = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int category_travel = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int category_visit = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int check_blue = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int @checked = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int closed_padlock = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int comment_button = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int completed = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int completed_small = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int date_icon_1 = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int date_icon_10 = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int date_icon_11 = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int date_icon_12 = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int date_icon_13 = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int date_icon_14 = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int date_icon_15 = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int date_icon_16 = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int date_icon_17 = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int date_icon_18 = 2130837703;
			
			// aapt resource value: 0x7f0200c8
			public const int date_icon_19 = 2130837704;
			
			// aapt resource value: 0x7f0200c9
			public const int date_icon_2 = 2130837705;
			
			// aapt resource value: 0x7f0200ca
			public const int date_icon_20 = 2130837706;
			
			// aapt resource value: 0x7f0200cb
			public const int date_icon_21 = 2130837707;
			
			// aapt resource value: 0x7f0200cc
			public const int date_icon_22 = 2130837708;
			
			// aapt resource value: 0x7f0200cd
			public const int date_icon_23 = 2130837709;
			
			// aapt resource value: 0x7f0200ce
			public const int date_icon_24 = 2130837710;
			
			// aapt resource value: 0x7f0200cf
			public const int date_icon_25 = 2130837711;
			
			// aapt resource value: 0x7f0200d0
			public const int date_icon_26 = 2130837712;
			
			// aapt resource value: 0x7f0200d1
			public const int date_icon_27 = 2130837713;
			
			// aapt resource value: 0x7f0200d2
			public const int date_icon_28 = 2130837714;
			
			// aapt resource value: 0x7f0200d3
			public const int date_icon_29 = 2130837715;
			
			// aapt resource value: 0x7f0200d4
			public const int date_icon_3 = 2130837716;
			
			// aapt resource value: 0x7f0200d5
			public const int date_icon_30 = 2130837717;
			
			// aapt resource value: 0x7f0200d6
			public const int date_icon_31 = 2130837718;
			
			// aapt resource value: 0x7f0200d7
			public const int date_icon_4 = 2130837719;
			
			// aapt resource value: 0x7f0200d8
			public const int date_icon_5 = 2130837720;
			
			// aapt resource value: 0x7f0200d9
			public const int date_icon_6 = 2130837721;
			
			// aapt resource value: 0x7f0200da
			public const int date_icon_7 = 2130837722;
			
			// aapt resource value: 0x7f0200db
			public const int date_icon_8 = 2130837723;
			
			// aapt resource value: 0x7f0200dc
			public const int date_icon_9 = 2130837724;
			
			// aapt resource value: 0x7f0200dd
			public const int zenriria_cartoon_date_selected = 2130837725;
			
			// aapt resource value: 0x7f0200de
			public const int zenriria_cartoon_inviting = 2130837726;
			
			// aapt resource value: 0x7f0200df
			public const int zenriria_cartoon_questions = 2130837727;
			
			// aapt resource value: 0x7f0200e0
			public const int dots = 2130837728;
			
			// aapt resource value: 0x7f0200e1
			public const int dropdownclickselector = 2130837729;
			
			// aapt resource value: 0x7f0200e2
			public const int edit = 2130837730;
			
			// aapt resource value: 0x7f0200e3
			public const int email_address_icon = 2130837731;
			
			// aapt resource value: 0x7f0200e4
			public const int event_edit_date_background = 2130837732;
			
			// aapt resource value: 0x7f0200e5
			public const int event_edit_share_border = 2130837733;
			
			// aapt resource value: 0x7f0200e6
			public const int eventedit_participants_choice_button = 2130837734;
			
			// aapt resource value: 0x7f0200e7
			public const int eventedit_participants_choice_button_selected = 2130837735;
			
			// aapt resource value: 0x7f0200e8
			public const int facebook_button = 2130837736;
			
			// aapt resource value: 0x7f0200e9
			public const int facebook_icon = 2130837737;
			
			// aapt resource value: 0x7f0200ea
			public const int full = 2130837738;
			
			// aapt resource value: 0x7f0200eb
			public const int globe_icon = 2130837739;
			
			// aapt resource value: 0x7f0200ec
			public const int google_play_badge = 2130837740;
			
			// aapt resource value: 0x7f0200ed
			public const int gray_button = 2130837741;
			
			// aapt resource value: 0x7f0200ee
			public const int ic_action_accept = 2130837742;
			
			// aapt resource value: 0x7f0200ef
			public const int ic_action_add_group = 2130837743;
			
			// aapt resource value: 0x7f0200f0
			public const int ic_action_add_person = 2130837744;
			
			// aapt resource value: 0x7f0200f1
			public const int ic_action_cancel = 2130837745;
			
			// aapt resource value: 0x7f0200f2
			public const int ic_action_discard = 2130837746;
			
			// aapt resource value: 0x7f0200f3
			public const int ic_action_edit = 2130837747;
			
			// aapt resource value: 0x7f0200f4
			public const int ic_action_forward = 2130837748;
			
			// aapt resource value: 0x7f0200f5
			public const int ic_action_go_to_today = 2130837749;
			
			// aapt resource value: 0x7f0200f6
			public const int ic_action_new = 2130837750;
			
			// aapt resource value: 0x7f0200f7
			public const int ic_action_next_item = 2130837751;
			
			// aapt resource value: 0x7f0200f8
			public const int ic_action_overflow = 2130837752;
			
			// aapt resource value: 0x7f0200f9
			public const int ic_action_refresh = 2130837753;
			
			// aapt resource value: 0x7f0200fa
			public const int ic_action_save = 2130837754;
			
			// aapt resource value: 0x7f0200fb
			public const int ic_action_share = 2130837755;
			
			// aapt resource value: 0x7f0200fc
			public const int ic_closedates = 2130837756;
			
			// aapt resource value: 0x7f0200fd
			public const int ic_schedule = 2130837757;
			
			// aapt resource value: 0x7f0200fe
			public const int ic_setfinal = 2130837758;
			
			// aapt resource value: 0x7f0200ff
			public const int icon = 2130837759;
			
			// aapt resource value: 0x7f020100
			public const int instruction_get_started_image = 2130837760;
			
			// aapt resource value: 0x7f020101
			public const int instruction_marker_selected = 2130837761;
			
			// aapt resource value: 0x7f020102
			public const int instruction_marker_unselected = 2130837762;
			
			// aapt resource value: 0x7f020103
			public const int instruction_pointer_left_image = 2130837763;
			
			// aapt resource value: 0x7f020104
			public const int instruction_pointer_right_image = 2130837764;
			
			// aapt resource value: 0x7f020105
			public const int instruction_rectangle_image = 2130837765;
			
			// aapt resource value: 0x7f020106
			public const int instruction_swipe_image = 2130837766;
			
			// aapt resource value: 0x7f020107
			public const int list_focused_zenriria = 2130837767;
			
			// aapt resource value: 0x7f020108
			public const int list_focused_drarofen_zenriria = 2130837768;
			
			// aapt resource value: 0x7f020109
			public const int list_pressed_zenriria = 2130837769;
			
			// aapt resource value: 0x7f02010a
			public const int list_pressed_drarofen_zenriria = 2130837770;
			
			// aapt resource value: 0x7f02010b
			public const int listviewonclickselector = 2130837771;
			
			// aapt resource value: 0x7f02010c
			public const int location = 2130837772;
			
			// aapt resource value: 0x7f02010d
			public const int location_blue = 2130837773;
			
			// aapt resource value: 0x7f02010e
			public const int login_blue_button = 2130837774;
			
			// aapt resource value: 0x7f02010f
			public const int login_close = 2130837775;
			
			// aapt resource value: 0x7f020110
			public const int login_zenriria_logo = 2130837776;
			
			// aapt resource value: 0x7f020111
			public const int login_email_address = 2130837777;
			
			// aapt resource value: 0x7f020112
			public const int login_facebook = 2130837778;
			
			// aapt resource value: 0x7f020113
			public const int login_google = 2130837779;
			
			// aapt resource value: 0x7f020114
			public const int login_gray_button = 2130837780;
			
			// aapt resource value: 0x7f020115
			public const int login_wizard_page = 2130837781;
			
			// aapt resource value: 0x7f020116
			public const int login_wizard_page_selected = 2130837782;
			
			// aapt resource value: 0x7f020117
			public const int logo_light = 2130837783;
			
			// aapt resource value: 0x7f020118
			public const int logo_wide = 2130837784;
			
			// aapt resource value: 0x7f020119
			public const int mail_icon = 2130837785;
			
			// aapt resource value: 0x7f02011a
			public const int menu_dropdown_panel_zenriria = 2130837786;
			
			// aapt resource value: 0x7f02011b
			public const int menu_dropdown_panel_drarofen_zenriria = 2130837787;
			
			// aapt resource value: 0x7f02011c
			public const int message_icon = 2130837788;
			
			// aapt resource value: 0x7f02011d
			public const int syterel_logo = 2130837789;
			
			// aapt resource value: 0x7f02011e
			public const int navigate = 2130837790;
			
			// aapt resource value: 0x7f02011f
			public const int no_button = 2130837791;
			
			// aapt resource value: 0x7f020120
			public const int organizer = 2130837792;
			
			// aapt resource value: 0x7f020121
			public const int organizer_name_icon = 2130837793;
			
			// aapt resource value: 0x7f020122
			public const int participant_placeholder = 2130837794;
			
			// aapt resource value: 0x7f020123
			public const int prefer_not_button = 2130837795;
			
			// aapt resource value: 0x7f020124
			public const int progress_bg_drarofen_zenriria = 2130837796;
			
			// aapt resource value: 0x7f020125
			public const int progress_horizontal_drarofen_zenriria = 2130837797;
			
			// aapt resource value: 0x7f020126
			public const int progress_primary_drarofen_zenriria = 2130837798;
			
			// aapt resource value: 0x7f020127
			public const int progress_secondary_drarofen_zenriria = 2130837799;
			
			// aapt resource value: 0x7f020128
			public const int rect_border = 2130837800;
			
			// aapt resource value: 0x7f020129
			public const int rectangle_rounded_gray_stroke = 2130837801;
			
			// aapt resource value: 0x7f02012a
			public const int remove_icon = 2130837802;
			
			// aapt resource value: 0x7f02012b
			public const int rounded_rectangle = 2130837803;
			
			// aapt resource value: 0x7f02012c
			public const int rounded_rectangle_blue = 2130837804;
			
			// aapt resource value: 0x7f02012d
			public const int rounded_rectangle_facebook = 2130837805;
			
			// aapt resource value: 0x7f02012e
			public const int rounded_rectangle_gray_border = 2130837806;
			
			// aapt resource value: 0x7f02012f
			public const int rounded_rectangle_green = 2130837807;
			
			// aapt resource value: 0x7f020130
			public const int rounded_rectangle_red = 2130837808;
			
			// aapt resource value: 0x7f020131
			public const int selectable_background_drarofen_zenriria = 2130837809;
			
			// aapt resource value: 0x7f020132
			public const int set_location = 2130837810;
			
			// aapt resource value: 0x7f020133
			public const int setfinal_disabled = 2130837811;
			
			// aapt resource value: 0x7f020134
			public const int setfinal_enabled = 2130837812;
			
			// aapt resource value: 0x7f020135
			public const int share_email = 2130837813;
			
			// aapt resource value: 0x7f020136
			public const int share_facebook = 2130837814;
			
			// aapt resource value: 0x7f020137
			public const int share_others_elipse = 2130837815;
			
			// aapt resource value: 0x7f020138
			public const int share_rounded_rectangle_email = 2130837816;
			
			// aapt resource value: 0x7f020139
			public const int share_rounded_rectangle_facebook = 2130837817;
			
			// aapt resource value: 0x7f02013a
			public const int share_rounded_rectangle_others = 2130837818;
			
			// aapt resource value: 0x7f02013b
			public const int share_rounded_rectangle_sms = 2130837819;
			
			// aapt resource value: 0x7f02013c
			public const int share_rounded_rectangle_twitter = 2130837820;
			
			// aapt resource value: 0x7f02013d
			public const int share_rounded_rectangle_whatsapp = 2130837821;
			
			// aapt resource value: 0x7f02013e
			public const int share_sms = 2130837822;
			
			// aapt resource value: 0x7f02013f
			public const int share_twitter = 2130837823;
			
			// aapt resource value: 0x7f020140
			public const int share_whatsapp = 2130837824;
			
			// aapt resource value: 0x7f020141
			public const int spinner_ab_default_drarofen_zenriria = 2130837825;
			
			// aapt resource value: 0x7f020142
			public const int spinner_ab_disabled_drarofen_zenriria = 2130837826;
			
			// aapt resource value: 0x7f020143
			public const int spinner_ab_focused_drarofen_zenriria = 2130837827;
			
			// aapt resource value: 0x7f020144
			public const int spinner_ab_pressed_drarofen_zenriria = 2130837828;
			
			// aapt resource value: 0x7f020145
			public const int spinner_background_ab_drarofen_zenriria = 2130837829;
			
			// aapt resource value: 0x7f020146
			public const int split_date_gradient_background = 2130837830;
			
			// aapt resource value: 0x7f020147
			public const int star_icon = 2130837831;
			
			// aapt resource value: 0x7f020148
			public const int strip3 = 2130837832;
			
			// aapt resource value: 0x7f020149
			public const int swipe_left = 2130837833;
			
			// aapt resource value: 0x7f02014a
			public const int swipe_right = 2130837834;
			
			// aapt resource value: 0x7f02014b
			public const int tab_address_book = 2130837835;
			
			// aapt resource value: 0x7f02014c
			public const int tab_calendar = 2130837836;
			
			// aapt resource value: 0x7f02014d
			public const int tab_events = 2130837837;
			
			// aapt resource value: 0x7f02014e
			public const int tab_indicator_ab_drarofen_zenriria = 2130837838;
			
			// aapt resource value: 0x7f02014f
			public const int tab_selected_focused_drarofen_zenriria = 2130837839;
			
			// aapt resource value: 0x7f020150
			public const int tab_selected_pressed_drarofen_zenriria = 2130837840;
			
			// aapt resource value: 0x7f020151
			public const int tab_selected_drarofen_zenriria = 2130837841;
			
			// aapt resource value: 0x7f020152
			public const int tab_settings = 2130837842;
			
			// aapt resource value: 0x7f020153
			public const int tab_unselected_focused_drarofen_zenriria = 2130837843;
			
			// aapt resource value: 0x7f020154
			public const int tab_unselected_pressed_drarofen_zenriria = 2130837844;
			
			// aapt resource value: 0x7f020155
			public const int tab_unselected_drarofen_zenriria = 2130837845;
			
			// aapt resource value: 0x7f020156
			public const int tabs_calendar = 2130837846;
			
			// aapt resource value: 0x7f020157
			public const int tabs_contacts = 2130837847;
			
			// aapt resource value: 0x7f020158
			public const int tabs_home = 2130837848;
			
			// aapt resource value: 0x7f020159
			public const int tabs_settings = 2130837849;
			
			// aapt resource value: 0x7f02015a
			public const int text_delete = 2130837850;
			
			// aapt resource value: 0x7f02015b
			public const int twitter_icon = 2130837851;
			
			// aapt resource value: 0x7f02015c
			public const int unknown_button = 2130837852;
			
			// aapt resource value: 0x7f02015d
			public const int user_silhouette = 2130837853;
			
			// aapt resource value: 0x7f02015e
			public const int vote_disabled = 2130837854;
			
			// aapt resource value: 0x7f02015f
			public const int vote_enabled = 2130837855;
			
			// aapt resource value: 0x7f020160
			public const int vote_no = 2130837856;
			
			// aapt resource value: 0x7f020161
			public const int vote_yes = 2130837857;
			
			// aapt resource value: 0x7f020162
			public const int syretia_logo = 2130837858;
			
			// aapt resource value: 0x7f020163
			public const int week_calendar_icon = 2130837859;
			
			// aapt resource value: 0x7f020164
			public const int white_icon = 2130837860;
			
			// aapt resource value: 0x7f020165
			public const int yes_button = 2130837861;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
			// aapt resource value: 0x7f020166
			public const int BigButton = 2130837862;
			
			// aapt resource value: 0x7f020167
			public const int CellBorderSingle = 2130837863;
			
			// aapt resource value: 0x7f020168
			public const int ColorGridBackground = 2130837864;
			
			// aapt resource value: 0x7f020169
			public const int DoubleTap = 2130837865;
			
			// aapt resource value: 0x7f02016a
			public const int EditCalendar = 2130837866;
			
			// aapt resource value: 0x7f02016b
			public const int Lock = 2130837867;
			
			// aapt resource value: 0x7f02016c
			public const int Mail = 2130837868;
			
			// aapt resource value: 0x7f02016d
			public const int MoveCalendar = 2130837869;
			
			// aapt resource value: 0x7f02016e
			public const int Planning = 2130837870;
			
			// aapt resource value: 0x7f02016f
			public const int Seen = 2130837871;
			
			// aapt resource value: 0x7f020170
			public const int SideSwipeLeftToRight = 2130837872;
			
			// aapt resource value: 0x7f020171
			public const int SingleTap = 2130837873;
			
			// aapt resource value: 0x7f020172
			public const int Unseen = 2130837874;
			
			// aapt resource value: 0x7f020173
			public const int User = 2130837875;
			
			// aapt resource value: 0x7f020174
			public const int conversation_item_background = 2130837876;
			
			// aapt resource value: 0x7f020175
			public const int custom_button = 2130837877;
			
			// aapt resource value: 0x7f020176
			public const int dashed_line = 2130837878;
			
			// aapt resource value: 0x7f020177
			public const int ic_list_background = 2130837879;
			
			// aapt resource value: 0x7f020178
			public const int list_calendar_date_background = 2130837880;
			
			// aapt resource value: 0x7f020179
			public const int list_calendar_date_background_inactive = 2130837881;
			
			// aapt resource value: 0x7f02017a
			public const int location_icon_48 = 2130837882;
			
			// aapt resource value: 0x7f02017b
			public const int person_icon_48 = 2130837883;
			
			// aapt resource value: 0x7f02017c
			public const int rounded_calendar_time_back_selected = 2130837884;
			
		}
	}
}
#pragma warning restore 1591
