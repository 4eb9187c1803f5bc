#pragma warning disable 1591

namespace Zenriria {
	public partial class Resource {
		public class Style {
			// aapt resource value: 0x7f0a005a
			public const int ActionBar_Solid_Drarofen_zenriria = 2131427418;
			
			// aapt resource value: 0x7f0a005b
			public const int ActionBar_Transparent_Drarofen_zenriria = 2131427419;
			
			// aapt resource value: 0x7f0a005e
			public const int ActionBarTabStyle_Drarofen_zenriria = 2131427422;
			
			// aapt resource value: 0x7f0a0061
			public const int ActionButton_CloseMode_Drarofen_zenriria = 2131427425;
			
			// aapt resource value: 0x7f0a005d
			public const int DropDownListView_Drarofen_zenriria = 2131427421;
			
			// aapt resource value: 0x7f0a005f
			public const int DropDownNav_Drarofen_zenriria = 2131427423;
			
			// aapt resource value: 0x7f0a005c
			public const int PopupMenu_Drarofen_zenriria = 2131427420;
			
			// aapt resource value: 0x7f0a0060
			public const int ProgressBar_Drarofen_zenriria = 2131427424;
			
			// aapt resource value: 0x7f0a0046
			public const int Sherlock___TextAppearance_Small = 2131427398;
			
			// aapt resource value: 0x7f0a0051
			public const int Sherlock___Theme = 2131427409;
			
			// aapt resource value: 0x7f0a0053
			public const int Sherlock___Theme_DarkActionBar = 2131427411;
			
			// aapt resource value: 0x7f0a0052
			public const int Sherlock___Theme_Light = 2131427410;
			
			// aapt resource value: 0x7f0a0001
			public const int Sherlock___Widget_ActionBar = 2131427329;
			
			// aapt resource value: 0x7f0a0016
			public const int Sherlock___Widget_ActionMode = 2131427350;
			
			// aapt resource value: 0x7f0a001e
			public const int Sherlock___Widget_ActivityChooserView = 2131427358;
			
			// aapt resource value: 0x7f0a0029
			public const int Sherlock___Widget_Holo_DropDownItem = 2131427369;
			
			// aapt resource value: 0x7f0a0026
			public const int Sherlock___Widget_Holo_ListView = 2131427366;
			
			// aapt resource value: 0x7f0a0023
			public const int Sherlock___Widget_Holo_Spinner = 2131427363;
			
			// aapt resource value: 0x7f0a0033
			public const int Sherlock___Widget_SearchAutoCompleteTextView = 2131427379;
			
			// aapt resource value: 0x7f0a004a
			public const int TextAppearance_Sherlock = 2131427402;
			
			// aapt resource value: 0x7f0a004e
			public const int TextAppearance_Sherlock_Light_SearchResult = 2131427406;
			
			// aapt resource value: 0x7f0a0050
			public const int TextAppearance_Sherlock_Light_SearchResult_Subtitle = 2131427408;
			
			// aapt resource value: 0x7f0a004f
			public const int TextAppearance_Sherlock_Light_SearchResult_Title = 2131427407;
			
			// aapt resource value: 0x7f0a0048
			public const int TextAppearance_Sherlock_Light_Small = 2131427400;
			
			// aapt resource value: 0x7f0a0041
			public const int TextAppearance_Sherlock_Light_Widget_PopupMenu_Large = 2131427393;
			
			// aapt resource value: 0x7f0a0043
			public const int TextAppearance_Sherlock_Light_Widget_PopupMenu_Small = 2131427395;
			
			// aapt resource value: 0x7f0a004b
			public const int TextAppearance_Sherlock_SearchResult = 2131427403;
			
			// aapt resource value: 0x7f0a004d
			public const int TextAppearance_Sherlock_SearchResult_Subtitle = 2131427405;
			
			// aapt resource value: 0x7f0a004c
			public const int TextAppearance_Sherlock_SearchResult_Title = 2131427404;
			
			// aapt resource value: 0x7f0a0047
			public const int TextAppearance_Sherlock_Small = 2131427399;
			
			// aapt resource value: 0x7f0a0036
			public const int TextAppearance_Sherlock_Widget_ActionBar_Menu = 2131427382;
			
			// aapt resource value: 0x7f0a0039
			public const int TextAppearance_Sherlock_Widget_ActionBar_Subtitle = 2131427385;
			
			// aapt resource value: 0x7f0a003a
			public const int TextAppearance_Sherlock_Widget_ActionBar_Subtitle_Inverse = 2131427386;
			
			// aapt resource value: 0x7f0a0037
			public const int TextAppearance_Sherlock_Widget_ActionBar_Title = 2131427383;
			
			// aapt resource value: 0x7f0a0038
			public const int TextAppearance_Sherlock_Widget_ActionBar_Title_Inverse = 2131427384;
			
			// aapt resource value: 0x7f0a003d
			public const int TextAppearance_Sherlock_Widget_ActionMode_Subtitle = 2131427389;
			
			// aapt resource value: 0x7f0a003e
			public const int TextAppearance_Sherlock_Widget_ActionMode_Subtitle_Inverse = 2131427390;
			
			// aapt resource value: 0x7f0a003b
			public const int TextAppearance_Sherlock_Widget_ActionMode_Title = 2131427387;
			
			// aapt resource value: 0x7f0a003c
			public const int TextAppearance_Sherlock_Widget_ActionMode_Title_Inverse = 2131427388;
			
			// aapt resource value: 0x7f0a0049
			public const int TextAppearance_Sherlock_Widget_DropDownHint = 2131427401;
			
			// aapt resource value: 0x7f0a0045
			public const int TextAppearance_Sherlock_Widget_DropDownItem = 2131427397;
			
			// aapt resource value: 0x7f0a003f
			public const int TextAppearance_Sherlock_Widget_PopupMenu = 2131427391;
			
			// aapt resource value: 0x7f0a0040
			public const int TextAppearance_Sherlock_Widget_PopupMenu_Large = 2131427392;
			
			// aapt resource value: 0x7f0a0042
			public const int TextAppearance_Sherlock_Widget_PopupMenu_Small = 2131427394;
			
			// aapt resource value: 0x7f0a0044
			public const int TextAppearance_Sherlock_Widget_TextView_SpinnerItem = 2131427396;
			
			// aapt resource value: 0x7f0a0054
			public const int Theme_Sherlock = 2131427412;
			
			// aapt resource value: 0x7f0a0055
			public const int Theme_Sherlock_Light = 2131427413;
			
			// aapt resource value: 0x7f0a0056
			public const int Theme_Sherlock_Light_DarkActionBar = 2131427414;
			
			// aapt resource value: 0x7f0a0058
			public const int Theme_Sherlock_Light_NoActionBar = 2131427416;
			
			// aapt resource value: 0x7f0a0057
			public const int Theme_Sherlock_NoActionBar = 2131427415;
			
			// aapt resource value: 0x7f0a0059
			public const int Theme_Drarofen_zenriria = 2131427417;
			
			// aapt resource value: 0x7f0a0062
			public const int Theme_Drarofen_zenriria_Widget = 2131427426;
			
			// aapt resource value: 0x7f0a0000
			public const int Widget = 2131427328;
			
			// aapt resource value: 0x7f0a0002
			public const int Widget_Sherlock_ActionBar = 2131427330;
			
			// aapt resource value: 0x7f0a0003
			public const int Widget_Sherlock_ActionBar_Solid = 2131427331;
			
			// aapt resource value: 0x7f0a000a
			public const int Widget_Sherlock_ActionBar_TabBar = 2131427338;
			
			// aapt resource value: 0x7f0a000d
			public const int Widget_Sherlock_ActionBar_TabText = 2131427341;
			
			// aapt resource value: 0x7f0a0007
			public const int Widget_Sherlock_ActionBar_TabView = 2131427335;
			
			// aapt resource value: 0x7f0a0010
			public const int Widget_Sherlock_ActionButton = 2131427344;
			
			// aapt resource value: 0x7f0a0012
			public const int Widget_Sherlock_ActionButton_CloseMode = 2131427346;
			
			// aapt resource value: 0x7f0a0014
			public const int Widget_Sherlock_ActionButton_Overflow = 2131427348;
			
			// aapt resource value: 0x7f0a0017
			public const int Widget_Sherlock_ActionMode = 2131427351;
			
			// aapt resource value: 0x7f0a001f
			public const int Widget_Sherlock_ActivityChooserView = 2131427359;
			
			// aapt resource value: 0x7f0a0021
			public const int Widget_Sherlock_Button_Small = 2131427361;
			
			// aapt resource value: 0x7f0a002a
			public const int Widget_Sherlock_DropDownItem_Spinner = 2131427370;
			
			// aapt resource value: 0x7f0a0004
			public const int Widget_Sherlock_Light_ActionBar = 2131427332;
			
			// aapt resource value: 0x7f0a0005
			public const int Widget_Sherlock_Light_ActionBar_Solid = 2131427333;
			
			// aapt resource value: 0x7f0a0006
			public const int Widget_Sherlock_Light_ActionBar_Solid_Inverse = 2131427334;
			
			// aapt resource value: 0x7f0a000b
			public const int Widget_Sherlock_Light_ActionBar_TabBar = 2131427339;
			
			// aapt resource value: 0x7f0a000c
			public const int Widget_Sherlock_Light_ActionBar_TabBar_Inverse = 2131427340;
			
			// aapt resource value: 0x7f0a000e
			public const int Widget_Sherlock_Light_ActionBar_TabText = 2131427342;
			
			// aapt resource value: 0x7f0a000f
			public const int Widget_Sherlock_Light_ActionBar_TabText_Inverse = 2131427343;
			
			// aapt resource value: 0x7f0a0008
			public const int Widget_Sherlock_Light_ActionBar_TabView = 2131427336;
			
			// aapt resource value: 0x7f0a0009
			public const int Widget_Sherlock_Light_ActionBar_TabView_Inverse = 2131427337;
			
			// aapt resource value: 0x7f0a0011
			public const int Widget_Sherlock_Light_ActionButton = 2131427345;
			
			// aapt resource value: 0x7f0a0013
			public const int Widget_Sherlock_Light_ActionButton_CloseMode = 2131427347;
			
			// aapt resource value: 0x7f0a0015
			public const int Widget_Sherlock_Light_ActionButton_Overflow = 2131427349;
			
			// aapt resource value: 0x7f0a0018
			public const int Widget_Sherlock_Light_ActionMode = 2131427352;
			
			// aapt resource value: 0x7f0a0019
			public const int Widget_Sherlock_Light_ActionMode_Inverse = 2131427353;
			
			// aapt resource value: 0x7f0a0020
			public const int Widget_Sherlock_Light_ActivityChooserView = 2131427360;
			
			// aapt resource value: 0x7f0a0022
			public const int Widget_Sherlock_Light_Button_Small = 2131427362;
			
			// aapt resource value: 0x7f0a002b
			public const int Widget_Sherlock_Light_DropDownItem_Spinner = 2131427371;
			
			// aapt resource value: 0x7f0a001b
			public const int Widget_Sherlock_Light_ListPopupWindow = 2131427355;
			
			// aapt resource value: 0x7f0a0028
			public const int Widget_Sherlock_Light_ListView_DropDown = 2131427368;
			
			// aapt resource value: 0x7f0a001d
			public const int Widget_Sherlock_Light_PopupMenu = 2131427357;
			
			// aapt resource value: 0x7f0a002d
			public const int Widget_Sherlock_Light_PopupWindow_ActionMode = 2131427373;
			
			// aapt resource value: 0x7f0a002f
			public const int Widget_Sherlock_Light_ProgressBar = 2131427375;
			
			// aapt resource value: 0x7f0a0031
			public const int Widget_Sherlock_Light_ProgressBar_Horizontal = 2131427377;
			
			// aapt resource value: 0x7f0a0035
			public const int Widget_Sherlock_Light_SearchAutoCompleteTextView = 2131427381;
			
			// aapt resource value: 0x7f0a0025
			public const int Widget_Sherlock_Light_Spinner_DropDown_ActionBar = 2131427365;
			
			// aapt resource value: 0x7f0a001a
			public const int Widget_Sherlock_ListPopupWindow = 2131427354;
			
			// aapt resource value: 0x7f0a0027
			public const int Widget_Sherlock_ListView_DropDown = 2131427367;
			
			// aapt resource value: 0x7f0a001c
			public const int Widget_Sherlock_PopupMenu = 2131427356;
			
			// aapt resource value: 0x7f0a002c
			public const int Widget_Sherlock_PopupWindow_ActionMode = 2131427372;
			
			// aapt resource value: 0x7f0a002e
			public const int Widget_Sherlock_ProgressBar = 2131427374;
			
			// aapt resource value: 0x7f0a0030
			public const int Widget_Sherlock_ProgressBar_Horizontal = 2131427376;
			
			// aapt resource value: 0x7f0a0034
			public const int Widget_Sherlock_SearchAutoCompleteTextView = 2131427380;
			
			// aapt resource value: 0x7f0a0024
			public const int Widget_Sherlock_Spinner_DropDown_ActionBar = 2131427364;
			
			// aapt resource value: 0x7f0a0032
			public const int Widget_Sherlock_TextView_SpinnerItem = 2131427378;
			
			static Style()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable {
			// aapt resource value: [ 0x7F010000, 0x7F010001, 0x7F010002, 0x7F010003, 0x7F010004, 0x7F010005, 0x7F010049, 0x7F01004A, 0x7F01004B, 0x7F01004C, 0x7F01004D, 0x7F01004E, 0x7F01004F, 0x7F010050, 0x7F010051, 0x7F010052, 0x7F010053, 0x7F010054, 0x7F010055 ]
			public static int[] SherlockActionBar = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130772041,
					2130772042,
					2130772043,
					2130772044,
					2130772045,
					2130772046,
					2130772047,
					2130772048,
					2130772049,
					2130772050,
					2130772051,
					2130772052,
					2130772053};
			// aapt resource value: 2
			public const int SherlockActionBar_background = 2;
			
			// aapt resource value: 3
			public const int SherlockActionBar_backgroundSplit = 3;
			
			// aapt resource value: 12
			public const int SherlockActionBar_backgroundStacked = 12;
			
			// aapt resource value: 13
			public const int SherlockActionBar_customNavigationLayout = 13;
			
			// aapt resource value: 7
			public const int SherlockActionBar_displayOptions = 7;
			
			// aapt resource value: 5
			public const int SherlockActionBar_divider = 5;
			
			// aapt resource value: 4
			public const int SherlockActionBar_height = 4;
			
			// aapt resource value: 14
			public const int SherlockActionBar_homeLayout = 14;
			
			// aapt resource value: 10
			public const int SherlockActionBar_icon = 10;
			
			// aapt resource value: 16
			public const int SherlockActionBar_indeterminateProgressStyle = 16;
			
			// aapt resource value: 18
			public const int SherlockActionBar_itemPadding = 18;
			
			// aapt resource value: 11
			public const int SherlockActionBar_logo = 11;
			
			// aapt resource value: 6
			public const int SherlockActionBar_navigationMode = 6;
			
			// aapt resource value: 17
			public const int SherlockActionBar_progressBarPadding = 17;
			
			// aapt resource value: 15
			public const int SherlockActionBar_progressBarStyle = 15;
			
			// aapt resource value: 9
			public const int SherlockActionBar_subtitle = 9;
			
			// aapt resource value: 1
			public const int SherlockActionBar_subtitleTextStyle = 1;
			
			// aapt resource value: 8
			public const int SherlockActionBar_title = 8;
			
			// aapt resource value: 0
			public const int SherlockActionBar_titleTextStyle = 0;
			
			// aapt resource value: [ 0x0101013F ]
			public static int[] SherlockActionMenuItemView = new int[] {
					16843071};
			// aapt resource value: 0
			public const int SherlockActionMenuItemView_android_minWidth = 0;
			
			// aapt resource value: [ 0x7F010000, 0x7F010001, 0x7F010002, 0x7F010003, 0x7F010004 ]
			public static int[] SherlockActionMode = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972};
			// aapt resource value: 2
			public const int SherlockActionMode_background = 2;
			
			// aapt resource value: 3
			public const int SherlockActionMode_backgroundSplit = 3;
			
			// aapt resource value: 4
			public const int SherlockActionMode_height = 4;
			
			// aapt resource value: 1
			public const int SherlockActionMode_subtitleTextStyle = 1;
			
			// aapt resource value: 0
			public const int SherlockActionMode_titleTextStyle = 0;
			
			// aapt resource value: [ 0x010100D4, 0x7F01005E, 0x7F01005F ]
			public static int[] SherlockActivityChooserView = new int[] {
					16842964,
					2130772062,
					2130772063};
			// aapt resource value: 0
			public const int SherlockActivityChooserView_android_background = 0;
			
			// aapt resource value: 2
			public const int SherlockActivityChooserView_expandActivityOverflowButtonDrawable = 2;
			
			// aapt resource value: 1
			public const int SherlockActivityChooserView_initialActivityCount = 1;
			
			// aapt resource value: [ 0x0101000E, 0x010100D0, 0x01010194, 0x010101DE, 0x010101DF, 0x010101E0 ]
			public static int[] SherlockMenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			// aapt resource value: 5
			public const int SherlockMenuGroup_android_checkableBehavior = 5;
			
			// aapt resource value: 0
			public const int SherlockMenuGroup_android_enabled = 0;
			
			// aapt resource value: 1
			public const int SherlockMenuGroup_android_id = 1;
			
			// aapt resource value: 3
			public const int SherlockMenuGroup_android_menuCategory = 3;
			
			// aapt resource value: 4
			public const int SherlockMenuGroup_android_orderInCategory = 4;
			
			// aapt resource value: 2
			public const int SherlockMenuGroup_android_visible = 2;
			
			// aapt resource value: [ 0x01010002, 0x0101000E, 0x010100D0, 0x01010106, 0x01010194, 0x010101DE, 0x010101DF, 0x010101E1, 0x010101E2, 0x010101E3, 0x010101E4, 0x010101E5, 0x0101026F, 0x010102D9, 0x010102FB, 0x010102FC, 0x01010389 ]
			public static int[] SherlockMenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					16843481,
					16843515,
					16843516,
					16843657};
			// aapt resource value: 14
			public const int SherlockMenuItem_android_actionLayout = 14;
			
			// aapt resource value: 16
			public const int SherlockMenuItem_android_actionProviderClass = 16;
			
			// aapt resource value: 15
			public const int SherlockMenuItem_android_actionViewClass = 15;
			
			// aapt resource value: 9
			public const int SherlockMenuItem_android_alphabeticShortcut = 9;
			
			// aapt resource value: 11
			public const int SherlockMenuItem_android_checkable = 11;
			
			// aapt resource value: 3
			public const int SherlockMenuItem_android_checked = 3;
			
			// aapt resource value: 1
			public const int SherlockMenuItem_android_enabled = 1;
			
			// aapt resource value: 0
			public const int SherlockMenuItem_android_icon = 0;
			
			// aapt resource value: 2
			public const int SherlockMenuItem_android_id = 2;
			
			// aapt resource value: 5
			public const int SherlockMenuItem_android_menuCategory = 5;
			
			// aapt resource value: 10
			public const int SherlockMenuItem_android_numericShortcut = 10;
			
			// aapt resource value: 12
			public const int SherlockMenuItem_android_onClick = 12;
			
			// aapt resource value: 6
			public const int SherlockMenuItem_android_orderInCategory = 6;
			
			// aapt resource value: 13
			public const int SherlockMenuItem_android_showAsAction = 13;
			
			// aapt resource value: 7
			public const int SherlockMenuItem_android_title = 7;
			
			// aapt resource value: 8
			public const int SherlockMenuItem_android_titleCondensed = 8;
			
			// aapt resource value: 4
			public const int SherlockMenuItem_android_visible = 4;
			
			// aapt resource value: [ 0x7F010056, 0x7F010057, 0x7F010058, 0x7F010059, 0x7F01005A, 0x7F01005B, 0x7F01005C, 0x7F01005D ]
			public static int[] SherlockMenuView = new int[] {
					2130772054,
					2130772055,
					2130772056,
					2130772057,
					2130772058,
					2130772059,
					2130772060,
					2130772061};
			// aapt resource value: 3
			public const int SherlockMenuView_headerBackground = 3;
			
			// aapt resource value: 1
			public const int SherlockMenuView_horizontalDivider = 1;
			
			// aapt resource value: 4
			public const int SherlockMenuView_itemBackground = 4;
			
			// aapt resource value: 6
			public const int SherlockMenuView_itemIconDisabledAlpha = 6;
			
			// aapt resource value: 0
			public const int SherlockMenuView_itemTextAppearance = 0;
			
			// aapt resource value: 7
			public const int SherlockMenuView_preserveIconSpacing = 7;
			
			// aapt resource value: 2
			public const int SherlockMenuView_verticalDivider = 2;
			
			// aapt resource value: 5
			public const int SherlockMenuView_windowAnimationStyle = 5;
			
			// aapt resource value: [ 0x0101011F, 0x01010220, 0x01010264, 0x7F010060, 0x7F010061 ]
			public static int[] SherlockSearchView = new int[] {
					16843039,
					16843296,
					16843364,
					2130772064,
					2130772065};
			// aapt resource value: 0
			public const int SherlockSearchView_android_maxWidth = 0;
			
			// aapt resource value: 1
			public const int SherlockSearchView_android_inputType = 1;
			
			// aapt resource value: 2
			public const int SherlockSearchView_android_imeOptions = 2;
			
			// aapt resource value: 3
			public const int SherlockSearchView_iconifiedByDefault = 3;
			
			// aapt resource value: 4
			public const int SherlockSearchView_queryHint = 4;
			
			// aapt resource value: [ 0x010100AF, 0x01010175, 0x01010176, 0x0101017B, 0x01010262, 0x010102AC, 0x010102AD, 0x01010534 ]
			public static int[] SherlockSpinner = new int[] {
					16842927,
					16843125,
					16843126,
					16843131,
					16843362,
					16843436,
					16843437,
					16844084};
			// aapt resource value: 5
			public const int SherlockSpinner_android_dropDownHorizontalOffset = 5;
			
			// aapt resource value: 1
			public const int SherlockSpinner_android_dropDownSelector = 1;
			
			// aapt resource value: 6
			public const int SherlockSpinner_android_dropDownVerticalOffset = 6;
			
			// aapt resource value: 4
			public const int SherlockSpinner_android_dropDownWidth = 4;
			
			// aapt resource value: 0
			public const int SherlockSpinner_android_gravity = 0;
			
			// aapt resource value: 2
			public const int SherlockSpinner_android_popupBackground = 2;
			
			// aapt resource value: 7
			public const int SherlockSpinner_android_popupPromptView = 7;
			
			// aapt resource value: 3
			public const int SherlockSpinner_android_prompt = 3;
			
			// aapt resource value: [ 0x7F010006, 0x7F010007, 0x7F010008, 0x7F010009, 0x7F01000A, 0x7F01000B, 0x7F01000C, 0x7F01000D, 0x7F01000E, 0x7F01000F, 0x7F010010, 0x7F010011, 0x7F010012, 0x7F010013, 0x7F010014, 0x7F010015, 0x7F010016, 0x7F010017, 0x7F010018, 0x7F010019, 0x7F01001A, 0x7F01001B, 0x7F01001C, 0x7F01001D, 0x7F01001E, 0x7F01001F, 0x7F010020, 0x7F010021, 0x7F010022, 0x7F010023, 0x7F010024, 0x7F010025, 0x7F010026, 0x7F010027, 0x7F010028, 0x7F010029, 0x7F01002A, 0x7F01002B, 0x7F01002C, 0x7F01002D, 0x7F01002E, 0x7F01002F, 0x7F010030, 0x7F010031, 0x7F010032, 0x7F010033, 0x7F010034, 0x7F010035, 0x7F010036, 0x7F010037, 0x7F010038, 0x7F010039, 0x7F01003A, 0x7F01003B, 0x7F01003C, 0x7F01003D, 0x7F01003E, 0x7F01003F, 0x7F010040, 0x7F010041, 0x7F010042, 0x7F010043, 0x7F010044, 0x7F010045, 0x7F010046, 0x7F010047, 0x7F010048 ]
			public static int[] SherlockTheme = new int[] {
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997,
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772006,
					2130772007,
					2130772008,
					2130772009,
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028,
					2130772029,
					2130772030,
					2130772031,
					2130772032,
					2130772033,
					2130772034,
					2130772035,
					2130772036,
					2130772037,
					2130772038,
					2130772039,
					2130772040};
			// aapt resource value: 8
			public const int SherlockTheme_actionBarDivider = 8;
			
			// aapt resource value: 9
			public const int SherlockTheme_actionBarItemBackground = 9;
			
			// aapt resource value: 7
			public const int SherlockTheme_actionBarSize = 7;
			
			// aapt resource value: 5
			public const int SherlockTheme_actionBarSplitStyle = 5;
			
			// aapt resource value: 4
			public const int SherlockTheme_actionBarStyle = 4;
			
			// aapt resource value: 1
			public const int SherlockTheme_actionBarTabBarStyle = 1;
			
			// aapt resource value: 0
			public const int SherlockTheme_actionBarTabStyle = 0;
			
			// aapt resource value: 2
			public const int SherlockTheme_actionBarTabTextStyle = 2;
			
			// aapt resource value: 6
			public const int SherlockTheme_actionBarWidgetTheme = 6;
			
			// aapt resource value: 52
			public const int SherlockTheme_actionButtonStyle = 52;
			
			// aapt resource value: 51
			public const int SherlockTheme_actionDropDownStyle = 51;
			
			// aapt resource value: 10
			public const int SherlockTheme_actionMenuTextAppearance = 10;
			
			// aapt resource value: 11
			public const int SherlockTheme_actionMenuTextColor = 11;
			
			// aapt resource value: 14
			public const int SherlockTheme_actionModeBackground = 14;
			
			// aapt resource value: 13
			public const int SherlockTheme_actionModeCloseButtonStyle = 13;
			
			// aapt resource value: 16
			public const int SherlockTheme_actionModeCloseDrawable = 16;
			
			// aapt resource value: 18
			public const int SherlockTheme_actionModePopupWindowStyle = 18;
			
			// aapt resource value: 17
			public const int SherlockTheme_actionModeShareDrawable = 17;
			
			// aapt resource value: 15
			public const int SherlockTheme_actionModeSplitBackground = 15;
			
			// aapt resource value: 12
			public const int SherlockTheme_actionModeStyle = 12;
			
			// aapt resource value: 3
			public const int SherlockTheme_actionOverflowButtonStyle = 3;
			
			// aapt resource value: 57
			public const int SherlockTheme_actionSpinnerItemStyle = 57;
			
			// aapt resource value: 65
			public const int SherlockTheme_activatedBackgroundIndicator = 65;
			
			// aapt resource value: 64
			public const int SherlockTheme_activityChooserViewStyle = 64;
			
			// aapt resource value: 19
			public const int SherlockTheme_buttonStyleSmall = 19;
			
			// aapt resource value: 50
			public const int SherlockTheme_dividerVertical = 50;
			
			// aapt resource value: 66
			public const int SherlockTheme_dropDownHintAppearance = 66;
			
			// aapt resource value: 54
			public const int SherlockTheme_dropDownListViewStyle = 54;
			
			// aapt resource value: 56
			public const int SherlockTheme_dropdownListPreferredItemHeight = 56;
			
			// aapt resource value: 53
			public const int SherlockTheme_homeAsUpIndicator = 53;
			
			// aapt resource value: 63
			public const int SherlockTheme_listPopupWindowStyle = 63;
			
			// aapt resource value: 44
			public const int SherlockTheme_listPreferredItemHeightSmall = 44;
			
			// aapt resource value: 45
			public const int SherlockTheme_listPreferredItemPaddingLeft = 45;
			
			// aapt resource value: 46
			public const int SherlockTheme_listPreferredItemPaddingRight = 46;
			
			// aapt resource value: 55
			public const int SherlockTheme_popupMenuStyle = 55;
			
			// aapt resource value: 30
			public const int SherlockTheme_searchAutoCompleteTextView = 30;
			
			// aapt resource value: 31
			public const int SherlockTheme_searchDropdownBackground = 31;
			
			// aapt resource value: 41
			public const int SherlockTheme_searchResultListItemHeight = 41;
			
			// aapt resource value: 32
			public const int SherlockTheme_searchViewCloseIcon = 32;
			
			// aapt resource value: 36
			public const int SherlockTheme_searchViewEditQuery = 36;
			
			// aapt resource value: 37
			public const int SherlockTheme_searchViewEditQueryBackground = 37;
			
			// aapt resource value: 33
			public const int SherlockTheme_searchViewGoIcon = 33;
			
			// aapt resource value: 34
			public const int SherlockTheme_searchViewSearchIcon = 34;
			
			// aapt resource value: 38
			public const int SherlockTheme_searchViewTextField = 38;
			
			// aapt resource value: 39
			public const int SherlockTheme_searchViewTextFieldRight = 39;
			
			// aapt resource value: 35
			public const int SherlockTheme_searchViewVoiceIcon = 35;
			
			// aapt resource value: 20
			public const int SherlockTheme_selectableItemBackground = 20;
			
			// aapt resource value: 29
			public const int SherlockTheme_spinnerDropDownItemStyle = 29;
			
			// aapt resource value: 28
			public const int SherlockTheme_spinnerItemStyle = 28;
			
			// aapt resource value: 22
			public const int SherlockTheme_textAppearanceLargePopupMenu = 22;
			
			// aapt resource value: 47
			public const int SherlockTheme_textAppearanceListItemSmall = 47;
			
			// aapt resource value: 43
			public const int SherlockTheme_textAppearanceSearchResultSubtitle = 43;
			
			// aapt resource value: 42
			public const int SherlockTheme_textAppearanceSearchResultTitle = 42;
			
			// aapt resource value: 24
			public const int SherlockTheme_textAppearanceSmall = 24;
			
			// aapt resource value: 23
			public const int SherlockTheme_textAppearanceSmallPopupMenu = 23;
			
			// aapt resource value: 25
			public const int SherlockTheme_textColorPrimary = 25;
			
			// aapt resource value: 26
			public const int SherlockTheme_textColorPrimaryDisableOnly = 26;
			
			// aapt resource value: 27
			public const int SherlockTheme_textColorPrimaryInverse = 27;
			
			// aapt resource value: 40
			public const int SherlockTheme_textColorSearchUrl = 40;
			
			// aapt resource value: 59
			public const int SherlockTheme_windowActionBar = 59;
			
			// aapt resource value: 60
			public const int SherlockTheme_windowActionBarOverlay = 60;
			
			// aapt resource value: 61
			public const int SherlockTheme_windowActionModeOverlay = 61;
			
			// aapt resource value: 21
			public const int SherlockTheme_windowContentOverlay = 21;
			
			// aapt resource value: 48
			public const int SherlockTheme_windowMinWidthMajor = 48;
			
			// aapt resource value: 49
			public const int SherlockTheme_windowMinWidthMinor = 49;
			
			// aapt resource value: 58
			public const int SherlockTheme_windowNoTitle = 58;
			
			// aapt resource value: 62
			public const int SherlockTheme_windowSplitActionBar = 62;
			
			// aapt resource value: [ 0x010100DA ]
			public static int[] SherlockView = new int[] {
					16842970};
			// aapt resource value: 0
			public const int SherlockView_android_focusable = 0;
			
			static Styleable()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
