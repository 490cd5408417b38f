#pragma warning disable 1591

namespace FenvoMex.Droid {
	
	
	/// <summary>
	///  Auto generated resource class/ 
	/// </summary>
	public partial class Resource {
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_screen_content_include = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_simple = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple_overlay_action_mode = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_toolbar = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_search_dropdown_item_icons_2line = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_view = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_select_dialog_material = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int ChildCell = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int DataListItem = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int design_bottom_sheet_dialog = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int design_layout_snackbar = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int design_layout_snackbar_include = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int design_layout_tab_icon = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int design_layout_tab_text = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int design_menu_item_action_area = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int design_navigation_item = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int design_navigation_item_header = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int design_navigation_item_separator = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int design_navigation_item_subheader = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int design_navigation_menu = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int design_navigation_menu_item = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int hockeyapp_activity_expiry_info = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int hockeyapp_activity_feedback = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int hockeyapp_activity_login = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int hockeyapp_activity_update = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int hockeyapp_fragment_update = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int hockeyapp_view_feedback_message = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int ListGroup = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int Main = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int mr_chooser_dialog = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int mr_chooser_list_item = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int mr_controller_material_dialog_b = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int mr_controller_volume_item = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int mr_playback_control = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int mr_volume_control = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int NativeListViewCell = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int notification_media_action = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int notification_media_cancel_action = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int notification_template_big_media = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int notification_template_big_media_narrow = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int notification_template_lines = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int notification_template_media = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int notification_template_part_chronometer = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int notification_template_part_time = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int select_dialog_item_material = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int select_dialog_multichoice_material = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int select_dialog_singlechoice_material = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int support_simple_spinner_dropdown_item = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int Tabbar = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int Toolbar = 2130903107;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f070098
			public const int ApplicationName = 2131165336;
			
			// aapt resource value: 0x7f070097
			public const int Hello = 2131165335;
			
			// aapt resource value: 0x7f070099
			public const int HockeyAppId = 2131165337;
			
			// aapt resource value: 0x7f070031
			public const int abc_action_bar_home_description = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int abc_action_bar_home_description_format = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int abc_action_bar_home_subtitle_description_format = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int abc_action_bar_up_description = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int abc_action_menu_overflow_description = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int abc_action_mode_done = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int abc_activity_chooser_view_see_all = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int abc_activitychooserview_choose_application = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int abc_capital_off = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int abc_capital_on = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int abc_search_hint = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int abc_searchview_description_clear = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int abc_searchview_description_query = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int abc_searchview_description_search = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int abc_searchview_description_submit = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int abc_searchview_description_voice = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int abc_shareactionprovider_share_with = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int abc_shareactionprovider_share_with_application = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int abc_toolbar_collapse_description = 2131165251;
			
			// aapt resource value: 0x7f07002e
			public const int appbar_scrolling_view_behavior = 2131165230;
			
			// aapt resource value: 0x7f07001d
			public const int auth_google_play_services_client_facebook_display_name = 2131165213;
			
			// aapt resource value: 0x7f07001c
			public const int auth_google_play_services_client_google_display_name = 2131165212;
			
			// aapt resource value: 0x7f07002f
			public const int bottom_sheet_behavior = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int character_counter_pattern = 2131165232;
			
			// aapt resource value: 0x7f070015
			public const int common_google_play_services_api_unavailable_text = 2131165205;
			
			// aapt resource value: 0x7f070007
			public const int common_google_play_services_enable_button = 2131165191;
			
			// aapt resource value: 0x7f070006
			public const int common_google_play_services_enable_text = 2131165190;
			
			// aapt resource value: 0x7f070005
			public const int common_google_play_services_enable_title = 2131165189;
			
			// aapt resource value: 0x7f070004
			public const int common_google_play_services_install_button = 2131165188;
			
			// aapt resource value: 0x7f070002
			public const int common_google_play_services_install_text_phone = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int common_google_play_services_install_text_tablet = 2131165187;
			
			// aapt resource value: 0x7f070001
			public const int common_google_play_services_install_title = 2131165185;
			
			// aapt resource value: 0x7f070010
			public const int common_google_play_services_invalid_account_text = 2131165200;
			
			// aapt resource value: 0x7f07000f
			public const int common_google_play_services_invalid_account_title = 2131165199;
			
			// aapt resource value: 0x7f07000e
			public const int common_google_play_services_network_error_text = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int common_google_play_services_network_error_title = 2131165197;
			
			// aapt resource value: 0x7f070000
			public const int common_google_play_services_notification_ticker = 2131165184;
			
			// aapt resource value: 0x7f070019
			public const int common_google_play_services_restricted_profile_text = 2131165209;
			
			// aapt resource value: 0x7f070018
			public const int common_google_play_services_restricted_profile_title = 2131165208;
			
			// aapt resource value: 0x7f070017
			public const int common_google_play_services_sign_in_failed_text = 2131165207;
			
			// aapt resource value: 0x7f070016
			public const int common_google_play_services_sign_in_failed_title = 2131165206;
			
			// aapt resource value: 0x7f07001e
			public const int common_google_play_services_unknown_issue = 2131165214;
			
			// aapt resource value: 0x7f070012
			public const int common_google_play_services_unsupported_text = 2131165202;
			
			// aapt resource value: 0x7f070011
			public const int common_google_play_services_unsupported_title = 2131165201;
			
			// aapt resource value: 0x7f070013
			public const int common_google_play_services_update_button = 2131165203;
			
			// aapt resource value: 0x7f070009
			public const int common_google_play_services_update_text = 2131165193;
			
			// aapt resource value: 0x7f070008
			public const int common_google_play_services_update_title = 2131165192;
			
			// aapt resource value: 0x7f07000c
			public const int common_google_play_services_updating_text = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int common_google_play_services_updating_title = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int common_google_play_services_wear_update_text = 2131165194;
			
			// aapt resource value: 0x7f070014
			public const int common_open_on_phone = 2131165204;
			
			// aapt resource value: 0x7f07001a
			public const int common_signin_button_text = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int common_signin_button_text_long = 2131165211;
			
			// aapt resource value: 0x7f070046
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int hockeyapp_crash_dialog_message = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int hockeyapp_crash_dialog_negative_button = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int hockeyapp_crash_dialog_neutral_button = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int hockeyapp_crash_dialog_positive_button = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int hockeyapp_crash_dialog_title = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int hockeyapp_dialog_error_message = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int hockeyapp_dialog_error_title = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int hockeyapp_dialog_negative_button = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public const int hockeyapp_dialog_positive_button = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int hockeyapp_download_failed_dialog_message = 2131165264;
			
			// aapt resource value: 0x7f070051
			public const int hockeyapp_download_failed_dialog_negative_button = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int hockeyapp_download_failed_dialog_positive_button = 2131165266;
			
			// aapt resource value: 0x7f070053
			public const int hockeyapp_download_failed_dialog_title = 2131165267;
			
			// aapt resource value: 0x7f070054
			public const int hockeyapp_error_no_network_message = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int hockeyapp_expiry_info_text = 2131165269;
			
			// aapt resource value: 0x7f070056
			public const int hockeyapp_expiry_info_title = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int hockeyapp_feedback_attach_file = 2131165271;
			
			// aapt resource value: 0x7f070058
			public const int hockeyapp_feedback_attach_picture = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int hockeyapp_feedback_attachment_added = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int hockeyapp_feedback_attachment_button_text = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int hockeyapp_feedback_attachment_error = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int hockeyapp_feedback_attachment_loading = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int hockeyapp_feedback_attachment_remove_description = 2131165277;
			
			// aapt resource value: 0x7f07005e
			public const int hockeyapp_feedback_attachment_removed = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int hockeyapp_feedback_email_hint = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int hockeyapp_feedback_email_hint_required = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int hockeyapp_feedback_failed_text = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int hockeyapp_feedback_failed_title = 2131165282;
			
			// aapt resource value: 0x7f070063
			public const int hockeyapp_feedback_fetching_feedback_text = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int hockeyapp_feedback_generic_error = 2131165284;
			
			// aapt resource value: 0x7f070065
			public const int hockeyapp_feedback_last_updated_text = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int hockeyapp_feedback_max_attachments_allowed = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int hockeyapp_feedback_message_hint = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int hockeyapp_feedback_message_hint_required = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int hockeyapp_feedback_name_hint = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int hockeyapp_feedback_name_hint_required = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int hockeyapp_feedback_refresh_button_text = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int hockeyapp_feedback_response_button_text = 2131165292;
			
			// aapt resource value: 0x7f07006d
			public const int hockeyapp_feedback_select_file = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int hockeyapp_feedback_select_picture = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int hockeyapp_feedback_send_button_text = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int hockeyapp_feedback_send_generic_error = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int hockeyapp_feedback_send_network_error = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int hockeyapp_feedback_sending_feedback_text = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int hockeyapp_feedback_sent_toast = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int hockeyapp_feedback_subject_hint = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int hockeyapp_feedback_subject_hint_required = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int hockeyapp_feedback_title = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int hockeyapp_feedback_validate_email_empty = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int hockeyapp_feedback_validate_email_error = 2131165304;
			
			// aapt resource value: 0x7f070079
			public const int hockeyapp_feedback_validate_name_error = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int hockeyapp_feedback_validate_subject_error = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int hockeyapp_feedback_validate_text_error = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int hockeyapp_login_email_hint = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int hockeyapp_login_email_hint_required = 2131165309;
			
			// aapt resource value: 0x7f07007e
			public const int hockeyapp_login_headline_text = 2131165310;
			
			// aapt resource value: 0x7f07007f
			public const int hockeyapp_login_headline_text_email_only = 2131165311;
			
			// aapt resource value: 0x7f070080
			public const int hockeyapp_login_login_button_text = 2131165312;
			
			// aapt resource value: 0x7f070081
			public const int hockeyapp_login_missing_credentials_toast = 2131165313;
			
			// aapt resource value: 0x7f070082
			public const int hockeyapp_login_password_hint = 2131165314;
			
			// aapt resource value: 0x7f070083
			public const int hockeyapp_login_password_hint_required = 2131165315;
			
			// aapt resource value: 0x7f070084
			public const int hockeyapp_paint_dialog_message = 2131165316;
			
			// aapt resource value: 0x7f070085
			public const int hockeyapp_paint_dialog_negative_button = 2131165317;
			
			// aapt resource value: 0x7f070086
			public const int hockeyapp_paint_dialog_neutral_button = 2131165318;
			
			// aapt resource value: 0x7f070087
			public const int hockeyapp_paint_dialog_positive_button = 2131165319;
			
			// aapt resource value: 0x7f070088
			public const int hockeyapp_paint_indicator_toast = 2131165320;
			
			// aapt resource value: 0x7f070089
			public const int hockeyapp_paint_menu_clear = 2131165321;
			
			// aapt resource value: 0x7f07008a
			public const int hockeyapp_paint_menu_save = 2131165322;
			
			// aapt resource value: 0x7f07008b
			public const int hockeyapp_paint_menu_undo = 2131165323;
			
			// aapt resource value: 0x7f07008c
			public const int hockeyapp_permission_dialog_negative_button = 2131165324;
			
			// aapt resource value: 0x7f07008d
			public const int hockeyapp_permission_dialog_positive_button = 2131165325;
			
			// aapt resource value: 0x7f07008e
			public const int hockeyapp_permission_update_message = 2131165326;
			
			// aapt resource value: 0x7f07008f
			public const int hockeyapp_permission_update_title = 2131165327;
			
			// aapt resource value: 0x7f070090
			public const int hockeyapp_update_button = 2131165328;
			
			// aapt resource value: 0x7f070091
			public const int hockeyapp_update_dialog_message = 2131165329;
			
			// aapt resource value: 0x7f070092
			public const int hockeyapp_update_dialog_negative_button = 2131165330;
			
			// aapt resource value: 0x7f070093
			public const int hockeyapp_update_dialog_positive_button = 2131165331;
			
			// aapt resource value: 0x7f070094
			public const int hockeyapp_update_dialog_title = 2131165332;
			
			// aapt resource value: 0x7f070095
			public const int hockeyapp_update_mandatory_toast = 2131165333;
			
			// aapt resource value: 0x7f070096
			public const int hockeyapp_update_version_details_label = 2131165334;
			
			// aapt resource value: 0x7f070045
			public const int library_name = 2131165253;
			
			// aapt resource value: 0x7f07001f
			public const int mr_button_content_description = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int mr_chooser_searching = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int mr_chooser_title = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int mr_controller_casting_screen = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int mr_controller_close_description = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int mr_controller_collapse_group = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int mr_controller_disconnect = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int mr_controller_expand_group = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int mr_controller_no_info_available = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int mr_controller_no_media_selected = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int mr_controller_pause = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int mr_controller_play = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int mr_controller_stop = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int mr_system_route_name = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int mr_user_route_category_name = 2131165229;
			
			// aapt resource value: 0x7f070044
			public const int status_bar_notification_info_overflow = 2131165252;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
