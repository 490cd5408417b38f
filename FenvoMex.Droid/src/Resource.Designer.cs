#pragma warning disable 1591

namespace FenvoMex.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
        
        public partial class Dimension {
            
            public const int abc_action_bar_content_inset_material = 2131296304;
            
            public const int abc_action_bar_default_height_material = 2131296292;
            
            public const int abc_action_bar_default_padding_end_material = 2131296305;
            
            public const int abc_action_bar_default_padding_start_material = 2131296306;
            
            public const int abc_action_bar_icon_vertical_padding_material = 2131296308;
            
            public const int abc_action_bar_overflow_padding_end_material = 2131296309;
            
            public const int abc_action_bar_overflow_padding_start_material = 2131296310;
            
            public const int abc_action_bar_progress_bar_size = 2131296293;
            
            public const int abc_action_bar_stacked_max_height = 2131296311;
            
            public const int abc_action_bar_stacked_tab_max_width = 2131296312;
            
            public const int abc_action_bar_subtitle_bottom_margin_material = 2131296313;
            
            public const int abc_action_bar_subtitle_top_margin_material = 2131296314;
            
            public const int abc_action_button_min_height_material = 2131296315;
            
            public const int abc_action_button_min_width_material = 2131296316;
            
            public const int abc_action_button_min_width_overflow_material = 2131296317;
            
            public const int abc_alert_dialog_button_bar_height = 2131296291;
            
            public const int abc_button_inset_horizontal_material = 2131296318;
            
            public const int abc_button_inset_vertical_material = 2131296319;
            
            public const int abc_button_padding_horizontal_material = 2131296320;
            
            public const int abc_button_padding_vertical_material = 2131296321;
            
            public const int abc_config_prefDialogWidth = 2131296296;
            
            public const int abc_control_corner_material = 2131296322;
            
            public const int abc_control_inset_material = 2131296323;
            
            public const int abc_control_padding_material = 2131296324;
            
            public const int abc_dialog_fixed_height_major = 2131296297;
            
            public const int abc_dialog_fixed_height_minor = 2131296298;
            
            public const int abc_dialog_fixed_width_major = 2131296299;
            
            public const int abc_dialog_fixed_width_minor = 2131296300;
            
            public const int abc_dialog_list_padding_vertical_material = 2131296325;
            
            public const int abc_dialog_min_width_major = 2131296301;
            
            public const int abc_dialog_min_width_minor = 2131296302;
            
            public const int abc_dialog_padding_material = 2131296326;
            
            public const int abc_dialog_padding_top_material = 2131296327;
            
            public const int abc_disabled_alpha_material_dark = 2131296328;
            
            public const int abc_disabled_alpha_material_light = 2131296329;
            
            public const int abc_dropdownitem_icon_width = 2131296330;
            
            public const int abc_dropdownitem_text_padding_left = 2131296331;
            
            public const int abc_dropdownitem_text_padding_right = 2131296332;
            
            public const int abc_edit_text_inset_bottom_material = 2131296333;
            
            public const int abc_edit_text_inset_horizontal_material = 2131296334;
            
            public const int abc_edit_text_inset_top_material = 2131296335;
            
            public const int abc_floating_window_z = 2131296336;
            
            public const int abc_list_item_padding_horizontal_material = 2131296337;
            
            public const int abc_panel_menu_list_width = 2131296338;
            
            public const int abc_search_view_preferred_width = 2131296339;
            
            public const int abc_search_view_text_min_width = 2131296303;
            
            public const int abc_seekbar_track_background_height_material = 2131296340;
            
            public const int abc_seekbar_track_progress_height_material = 2131296341;
            
            public const int abc_select_dialog_padding_start_material = 2131296342;
            
            public const int abc_switch_padding = 2131296307;
            
            public const int abc_text_size_body_1_material = 2131296343;
            
            public const int abc_text_size_body_2_material = 2131296344;
            
            public const int abc_text_size_button_material = 2131296345;
            
            public const int abc_text_size_caption_material = 2131296346;
            
            public const int abc_text_size_display_1_material = 2131296347;
            
            public const int abc_text_size_display_2_material = 2131296348;
            
            public const int abc_text_size_display_3_material = 2131296349;
            
            public const int abc_text_size_display_4_material = 2131296350;
            
            public const int abc_text_size_headline_material = 2131296351;
            
            public const int abc_text_size_large_material = 2131296352;
            
            public const int abc_text_size_medium_material = 2131296353;
            
            public const int abc_text_size_menu_material = 2131296354;
            
            public const int abc_text_size_small_material = 2131296355;
            
            public const int abc_text_size_subhead_material = 2131296356;
            
            public const int abc_text_size_subtitle_material_toolbar = 2131296294;
            
            public const int abc_text_size_title_material = 2131296357;
            
            public const int abc_text_size_title_material_toolbar = 2131296295;
            
            public const int cardview_compat_inset_shadow = 2131296369;
            
            public const int cardview_default_elevation = 2131296370;
            
            public const int cardview_default_radius = 2131296371;
            
            public const int design_appbar_elevation = 2131296270;
            
            public const int design_bottom_sheet_modal_elevation = 2131296271;
            
            public const int design_bottom_sheet_modal_peek_height = 2131296272;
            
            public const int design_fab_border_width = 2131296273;
            
            public const int design_fab_elevation = 2131296274;
            
            public const int design_fab_image_size = 2131296275;
            
            public const int design_fab_size_mini = 2131296276;
            
            public const int design_fab_size_normal = 2131296277;
            
            public const int design_fab_translation_z_pressed = 2131296278;
            
            public const int design_navigation_elevation = 2131296279;
            
            public const int design_navigation_icon_padding = 2131296280;
            
            public const int design_navigation_icon_size = 2131296281;
            
            public const int design_navigation_max_width = 2131296262;
            
            public const int design_navigation_padding_bottom = 2131296282;
            
            public const int design_navigation_separator_vertical_padding = 2131296283;
            
            public const int design_snackbar_action_inline_max_width = 2131296263;
            
            public const int design_snackbar_background_corner_radius = 2131296264;
            
            public const int design_snackbar_elevation = 2131296284;
            
            public const int design_snackbar_extra_spacing_horizontal = 2131296265;
            
            public const int design_snackbar_max_width = 2131296266;
            
            public const int design_snackbar_min_width = 2131296267;
            
            public const int design_snackbar_padding_horizontal = 2131296285;
            
            public const int design_snackbar_padding_vertical = 2131296286;
            
            public const int design_snackbar_padding_vertical_2lines = 2131296268;
            
            public const int design_snackbar_text_size = 2131296287;
            
            public const int design_tab_max_width = 2131296288;
            
            public const int design_tab_scrollable_min_width = 2131296269;
            
            public const int design_tab_text_size = 2131296289;
            
            public const int design_tab_text_size_2line = 2131296290;
            
            public const int disabled_alpha_material_dark = 2131296358;
            
            public const int disabled_alpha_material_light = 2131296359;
            
            public const int highlight_alpha_material_colored = 2131296360;
            
            public const int highlight_alpha_material_dark = 2131296361;
            
            public const int highlight_alpha_material_light = 2131296362;
            
            public const int item_touch_helper_max_drag_scroll_per_frame = 2131296366;
            
            public const int item_touch_helper_swipe_escape_max_velocity = 2131296367;
            
            public const int item_touch_helper_swipe_escape_velocity = 2131296368;
            
            public const int mr_controller_volume_group_list_item_height = 2131296256;
            
            public const int mr_controller_volume_group_list_item_icon_size = 2131296257;
            
            public const int mr_controller_volume_group_list_max_height = 2131296258;
            
            public const int mr_controller_volume_group_list_padding_top = 2131296261;
            
            public const int mr_dialog_fixed_width_major = 2131296259;
            
            public const int mr_dialog_fixed_width_minor = 2131296260;
            
            public const int notification_large_icon_height = 2131296363;
            
            public const int notification_large_icon_width = 2131296364;
            
            public const int notification_subtext_size = 2131296365;
            
            static Dimension() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public partial class Drawable {
            
            public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
            
            public const int abc_action_bar_item_background_material = 2130837505;
            
            public const int abc_btn_borderless_material = 2130837506;
            
            public const int abc_btn_check_material = 2130837507;
            
            public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
            
            public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
            
            public const int abc_btn_colored_material = 2130837510;
            
            public const int abc_btn_default_mtrl_shape = 2130837511;
            
            public const int abc_btn_radio_material = 2130837512;
            
            public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
            
            public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
            
            public const int abc_btn_rating_star_off_mtrl_alpha = 2130837515;
            
            public const int abc_btn_rating_star_on_mtrl_alpha = 2130837516;
            
            public const int abc_btn_switch_to_on_mtrl_00001 = 2130837517;
            
            public const int abc_btn_switch_to_on_mtrl_00012 = 2130837518;
            
            public const int abc_cab_background_internal_bg = 2130837519;
            
            public const int abc_cab_background_top_material = 2130837520;
            
            public const int abc_cab_background_top_mtrl_alpha = 2130837521;
            
            public const int abc_control_background_material = 2130837522;
            
            public const int abc_dialog_material_background_dark = 2130837523;
            
            public const int abc_dialog_material_background_light = 2130837524;
            
            public const int abc_edit_text_material = 2130837525;
            
            public const int abc_ic_ab_back_mtrl_am_alpha = 2130837526;
            
            public const int abc_ic_clear_mtrl_alpha = 2130837527;
            
            public const int abc_ic_commit_search_api_mtrl_alpha = 2130837528;
            
            public const int abc_ic_go_search_api_mtrl_alpha = 2130837529;
            
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837530;
            
            public const int abc_ic_menu_cut_mtrl_alpha = 2130837531;
            
            public const int abc_ic_menu_moreoverflow_mtrl_alpha = 2130837532;
            
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837533;
            
            public const int abc_ic_menu_selectall_mtrl_alpha = 2130837534;
            
            public const int abc_ic_menu_share_mtrl_alpha = 2130837535;
            
            public const int abc_ic_search_api_mtrl_alpha = 2130837536;
            
            public const int abc_ic_star_black_16dp = 2130837537;
            
            public const int abc_ic_star_black_36dp = 2130837538;
            
            public const int abc_ic_star_half_black_16dp = 2130837539;
            
            public const int abc_ic_star_half_black_36dp = 2130837540;
            
            public const int abc_ic_voice_search_api_mtrl_alpha = 2130837541;
            
            public const int abc_item_background_holo_dark = 2130837542;
            
            public const int abc_item_background_holo_light = 2130837543;
            
            public const int abc_list_divider_mtrl_alpha = 2130837544;
            
            public const int abc_list_focused_holo = 2130837545;
            
            public const int abc_list_longpressed_holo = 2130837546;
            
            public const int abc_list_pressed_holo_dark = 2130837547;
            
            public const int abc_list_pressed_holo_light = 2130837548;
            
            public const int abc_list_selector_background_transition_holo_dark = 2130837549;
            
            public const int abc_list_selector_background_transition_holo_light = 2130837550;
            
            public const int abc_list_selector_disabled_holo_dark = 2130837551;
            
            public const int abc_list_selector_disabled_holo_light = 2130837552;
            
            public const int abc_list_selector_holo_dark = 2130837553;
            
            public const int abc_list_selector_holo_light = 2130837554;
            
            public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
            
            public const int abc_popup_background_mtrl_mult = 2130837556;
            
            public const int abc_ratingbar_full_material = 2130837557;
            
            public const int abc_ratingbar_indicator_material = 2130837558;
            
            public const int abc_ratingbar_small_material = 2130837559;
            
            public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
            
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
            
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
            
            public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
            
            public const int abc_scrubber_track_mtrl_alpha = 2130837564;
            
            public const int abc_seekbar_thumb_material = 2130837565;
            
            public const int abc_seekbar_track_material = 2130837566;
            
            public const int abc_spinner_mtrl_am_alpha = 2130837567;
            
            public const int abc_spinner_textfield_background_material = 2130837568;
            
            public const int abc_switch_thumb_material = 2130837569;
            
            public const int abc_switch_track_mtrl_alpha = 2130837570;
            
            public const int abc_tab_indicator_material = 2130837571;
            
            public const int abc_tab_indicator_mtrl_alpha = 2130837572;
            
            public const int abc_text_cursor_material = 2130837573;
            
            public const int abc_textfield_activated_mtrl_alpha = 2130837574;
            
            public const int abc_textfield_default_mtrl_alpha = 2130837575;
            
            public const int abc_textfield_search_activated_mtrl_alpha = 2130837576;
            
            public const int abc_textfield_search_default_mtrl_alpha = 2130837577;
            
            public const int abc_textfield_search_material = 2130837578;
            
            public const int common_full_open_on_phone = 2130837579;
            
            public const int common_google_signin_btn_icon_dark = 2130837580;
            
            public const int common_google_signin_btn_icon_dark_disabled = 2130837581;
            
            public const int common_google_signin_btn_icon_dark_focused = 2130837582;
            
            public const int common_google_signin_btn_icon_dark_normal = 2130837583;
            
            public const int common_google_signin_btn_icon_dark_pressed = 2130837584;
            
            public const int common_google_signin_btn_icon_light = 2130837585;
            
            public const int common_google_signin_btn_icon_light_disabled = 2130837586;
            
            public const int common_google_signin_btn_icon_light_focused = 2130837587;
            
            public const int common_google_signin_btn_icon_light_normal = 2130837588;
            
            public const int common_google_signin_btn_icon_light_pressed = 2130837589;
            
            public const int common_google_signin_btn_text_dark = 2130837590;
            
            public const int common_google_signin_btn_text_dark_disabled = 2130837591;
            
            public const int common_google_signin_btn_text_dark_focused = 2130837592;
            
            public const int common_google_signin_btn_text_dark_normal = 2130837593;
            
            public const int common_google_signin_btn_text_dark_pressed = 2130837594;
            
            public const int common_google_signin_btn_text_light = 2130837595;
            
            public const int common_google_signin_btn_text_light_disabled = 2130837596;
            
            public const int common_google_signin_btn_text_light_focused = 2130837597;
            
            public const int common_google_signin_btn_text_light_normal = 2130837598;
            
            public const int common_google_signin_btn_text_light_pressed = 2130837599;
            
            public const int common_ic_googleplayservices = 2130837600;
            
            public const int common_plus_signin_btn_icon_dark = 2130837601;
            
            public const int common_plus_signin_btn_icon_dark_disabled = 2130837602;
            
            public const int common_plus_signin_btn_icon_dark_focused = 2130837603;
            
            public const int common_plus_signin_btn_icon_dark_normal = 2130837604;
            
            public const int common_plus_signin_btn_icon_dark_pressed = 2130837605;
            
            public const int common_plus_signin_btn_icon_light = 2130837606;
            
            public const int common_plus_signin_btn_icon_light_disabled = 2130837607;
            
            public const int common_plus_signin_btn_icon_light_focused = 2130837608;
            
            public const int common_plus_signin_btn_icon_light_normal = 2130837609;
            
            public const int common_plus_signin_btn_icon_light_pressed = 2130837610;
            
            public const int common_plus_signin_btn_text_dark = 2130837611;
            
            public const int common_plus_signin_btn_text_dark_disabled = 2130837612;
            
            public const int common_plus_signin_btn_text_dark_focused = 2130837613;
            
            public const int common_plus_signin_btn_text_dark_normal = 2130837614;
            
            public const int common_plus_signin_btn_text_dark_pressed = 2130837615;
            
            public const int common_plus_signin_btn_text_light = 2130837616;
            
            public const int common_plus_signin_btn_text_light_disabled = 2130837617;
            
            public const int common_plus_signin_btn_text_light_focused = 2130837618;
            
            public const int common_plus_signin_btn_text_light_normal = 2130837619;
            
            public const int common_plus_signin_btn_text_light_pressed = 2130837620;
            
            public const int design_fab_background = 2130837621;
            
            public const int design_snackbar_background = 2130837622;
            
            public const int hockeyapp_btn_background = 2130837623;
            
            public const int ic_audiotrack = 2130837624;
            
            public const int ic_audiotrack_light = 2130837625;
            
            public const int ic_bluetooth_grey = 2130837626;
            
            public const int ic_bluetooth_white = 2130837627;
            
            public const int ic_cast_dark = 2130837628;
            
            public const int ic_cast_disabled_light = 2130837629;
            
            public const int ic_cast_grey = 2130837630;
            
            public const int ic_cast_light = 2130837631;
            
            public const int ic_cast_off_light = 2130837632;
            
            public const int ic_cast_on_0_light = 2130837633;
            
            public const int ic_cast_on_1_light = 2130837634;
            
            public const int ic_cast_on_2_light = 2130837635;
            
            public const int ic_cast_on_light = 2130837636;
            
            public const int ic_cast_white = 2130837637;
            
            public const int ic_close_dark = 2130837638;
            
            public const int ic_close_light = 2130837639;
            
            public const int ic_collapse = 2130837640;
            
            public const int ic_collapse_00000 = 2130837641;
            
            public const int ic_collapse_00001 = 2130837642;
            
            public const int ic_collapse_00002 = 2130837643;
            
            public const int ic_collapse_00003 = 2130837644;
            
            public const int ic_collapse_00004 = 2130837645;
            
            public const int ic_collapse_00005 = 2130837646;
            
            public const int ic_collapse_00006 = 2130837647;
            
            public const int ic_collapse_00007 = 2130837648;
            
            public const int ic_collapse_00008 = 2130837649;
            
            public const int ic_collapse_00009 = 2130837650;
            
            public const int ic_collapse_00010 = 2130837651;
            
            public const int ic_collapse_00011 = 2130837652;
            
            public const int ic_collapse_00012 = 2130837653;
            
            public const int ic_collapse_00013 = 2130837654;
            
            public const int ic_collapse_00014 = 2130837655;
            
            public const int ic_collapse_00015 = 2130837656;
            
            public const int ic_expand = 2130837657;
            
            public const int ic_expand_00000 = 2130837658;
            
            public const int ic_expand_00001 = 2130837659;
            
            public const int ic_expand_00002 = 2130837660;
            
            public const int ic_expand_00003 = 2130837661;
            
            public const int ic_expand_00004 = 2130837662;
            
            public const int ic_expand_00005 = 2130837663;
            
            public const int ic_expand_00006 = 2130837664;
            
            public const int ic_expand_00007 = 2130837665;
            
            public const int ic_expand_00008 = 2130837666;
            
            public const int ic_expand_00009 = 2130837667;
            
            public const int ic_expand_00010 = 2130837668;
            
            public const int ic_expand_00011 = 2130837669;
            
            public const int ic_expand_00012 = 2130837670;
            
            public const int ic_expand_00013 = 2130837671;
            
            public const int ic_expand_00014 = 2130837672;
            
            public const int ic_expand_00015 = 2130837673;
            
            public const int ic_media_pause = 2130837674;
            
            public const int ic_media_play = 2130837675;
            
            public const int ic_media_route_disabled_mono_dark = 2130837676;
            
            public const int ic_media_route_off_mono_dark = 2130837677;
            
            public const int ic_media_route_on_0_mono_dark = 2130837678;
            
            public const int ic_media_route_on_1_mono_dark = 2130837679;
            
            public const int ic_media_route_on_2_mono_dark = 2130837680;
            
            public const int ic_media_route_on_mono_dark = 2130837681;
            
            public const int ic_pause_dark = 2130837682;
            
            public const int ic_pause_light = 2130837683;
            
            public const int ic_play_dark = 2130837684;
            
            public const int ic_play_light = 2130837685;
            
            public const int ic_speaker_dark = 2130837686;
            
            public const int ic_speaker_group_dark = 2130837687;
            
            public const int ic_speaker_group_light = 2130837688;
            
            public const int ic_speaker_light = 2130837689;
            
            public const int ic_tv_dark = 2130837690;
            
            public const int ic_tv_light = 2130837691;
            
            public const int icon = 2130837692;
            
            public const int mr_dialog_material_background_dark = 2130837693;
            
            public const int mr_dialog_material_background_light = 2130837694;
            
            public const int mr_ic_audiotrack_light = 2130837695;
            
            public const int mr_ic_cast_dark = 2130837696;
            
            public const int mr_ic_cast_light = 2130837697;
            
            public const int mr_ic_close_dark = 2130837698;
            
            public const int mr_ic_close_light = 2130837699;
            
            public const int mr_ic_media_route_connecting_mono_dark = 2130837700;
            
            public const int mr_ic_media_route_connecting_mono_light = 2130837701;
            
            public const int mr_ic_media_route_mono_dark = 2130837702;
            
            public const int mr_ic_media_route_mono_light = 2130837703;
            
            public const int mr_ic_pause_dark = 2130837704;
            
            public const int mr_ic_pause_light = 2130837705;
            
            public const int mr_ic_play_dark = 2130837706;
            
            public const int mr_ic_play_light = 2130837707;
            
            public const int notification_template_icon_bg = 2130837709;
            
            public const int splash = 2130837708;
            
            static Drawable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Id {
            
            public const int DataHeader = 2131427485;
            
            public const int DataId = 2131427446;
            
            public const int DataRow = 2131427445;
            
            public const int DataValue = 2131427447;
            
            public const int action0 = 2131427514;
            
            public const int action_bar = 2131427429;
            
            public const int action_bar_activity_content = 2131427329;
            
            public const int action_bar_container = 2131427428;
            
            public const int action_bar_root = 2131427424;
            
            public const int action_bar_spinner = 2131427330;
            
            public const int action_bar_subtitle = 2131427398;
            
            public const int action_bar_title = 2131427397;
            
            public const int action_context_bar = 2131427430;
            
            public const int action_divider = 2131427518;
            
            public const int action_menu_divider = 2131427331;
            
            public const int action_menu_presenter = 2131427332;
            
            public const int action_mode_bar = 2131427426;
            
            public const int action_mode_bar_stub = 2131427425;
            
            public const int action_mode_close_button = 2131427399;
            
            public const int activity_chooser_view_content = 2131427400;
            
            public const int adjust_height = 2131427350;
            
            public const int adjust_width = 2131427351;
            
            public const int alertTitle = 2131427412;
            
            public const int always = 2131427392;
            
            public const int auto = 2131427347;
            
            public const int beginning = 2131427390;
            
            public const int bottom = 2131427359;
            
            public const int buttonPanel = 2131427407;
            
            public const int button_add_response = 2131427470;
            
            public const int button_attachment = 2131427465;
            
            public const int button_login = 2131427475;
            
            public const int button_refresh = 2131427471;
            
            public const int button_send = 2131427466;
            
            public const int button_update = 2131427479;
            
            public const int cancel_action = 2131427515;
            
            public const int center = 2131427360;
            
            public const int center_horizontal = 2131427361;
            
            public const int center_vertical = 2131427362;
            
            public const int checkbox = 2131427421;
            
            public const int chronometer = 2131427521;
            
            public const int clip_horizontal = 2131427369;
            
            public const int clip_vertical = 2131427370;
            
            public const int collapseActionView = 2131427393;
            
            public const int contentPanel = 2131427413;
            
            public const int custom = 2131427419;
            
            public const int customPanel = 2131427418;
            
            public const int dark = 2131427348;
            
            public const int decor_content_parent = 2131427427;
            
            public const int default_activity_button = 2131427403;
            
            public const int design_bottom_sheet = 2131427449;
            
            public const int design_menu_item_action_area = 2131427456;
            
            public const int design_menu_item_action_area_stub = 2131427455;
            
            public const int design_menu_item_text = 2131427454;
            
            public const int design_navigation_view = 2131427453;
            
            public const int disableHome = 2131427378;
            
            public const int edit_query = 2131427431;
            
            public const int end = 2131427363;
            
            public const int end_padder = 2131427526;
            
            public const int enterAlways = 2131427352;
            
            public const int enterAlwaysCollapsed = 2131427353;
            
            public const int exitUntilCollapsed = 2131427354;
            
            public const int expand_activities_button = 2131427401;
            
            public const int expanded_menu = 2131427420;
            
            public const int fill = 2131427371;
            
            public const int fill_horizontal = 2131427372;
            
            public const int fill_vertical = 2131427364;
            
            public const int @fixed = 2131427374;
            
            public const int home = 2131427333;
            
            public const int homeAsUp = 2131427379;
            
            public const int hybrid = 2131427339;
            
            public const int icon = 2131427405;
            
            public const int icon_only = 2131427344;
            
            public const int ifRoom = 2131427394;
            
            public const int image = 2131427402;
            
            public const int info = 2131427525;
            
            public const int input_email = 2131427461;
            
            public const int input_message = 2131427463;
            
            public const int input_name = 2131427460;
            
            public const int input_password = 2131427474;
            
            public const int input_subject = 2131427462;
            
            public const int item_touch_helper_previous_elevation = 2131427338;
            
            public const int label_author = 2131427481;
            
            public const int label_date = 2131427482;
            
            public const int label_last_updated = 2131427468;
            
            public const int label_message = 2131427457;
            
            public const int label_text = 2131427483;
            
            public const int label_title = 2131427477;
            
            public const int label_version = 2131427478;
            
            public const int left = 2131427365;
            
            public const int light = 2131427349;
            
            public const int linLayout = 2131427512;
            
            public const int line1 = 2131427519;
            
            public const int line3 = 2131427523;
            
            public const int listMode = 2131427376;
            
            public const int list_attachments = 2131427484;
            
            public const int list_feedback_messages = 2131427472;
            
            public const int list_item = 2131427404;
            
            public const int media_actions = 2131427517;
            
            public const int middle = 2131427391;
            
            public const int mini = 2131427373;
            
            public const int mr_art = 2131427498;
            
            public const int mr_chooser_list = 2131427487;
            
            public const int mr_chooser_route_desc = 2131427490;
            
            public const int mr_chooser_route_icon = 2131427488;
            
            public const int mr_chooser_route_name = 2131427489;
            
            public const int mr_close = 2131427495;
            
            public const int mr_control_divider = 2131427501;
            
            public const int mr_control_play_pause = 2131427507;
            
            public const int mr_control_subtitle = 2131427510;
            
            public const int mr_control_title = 2131427509;
            
            public const int mr_control_title_container = 2131427508;
            
            public const int mr_custom_control = 2131427496;
            
            public const int mr_default_control = 2131427497;
            
            public const int mr_dialog_area = 2131427492;
            
            public const int mr_expandable_area = 2131427491;
            
            public const int mr_group_expand_collapse = 2131427511;
            
            public const int mr_media_main_control = 2131427499;
            
            public const int mr_name = 2131427494;
            
            public const int mr_playback_control = 2131427500;
            
            public const int mr_title_bar = 2131427493;
            
            public const int mr_volume_control = 2131427502;
            
            public const int mr_volume_group_list = 2131427503;
            
            public const int mr_volume_item_icon = 2131427505;
            
            public const int mr_volume_slider = 2131427506;
            
            public const int multiply = 2131427385;
            
            public const int myExpandableListview = 2131427486;
            
            public const int navigation_header_container = 2131427452;
            
            public const int never = 2131427395;
            
            public const int none = 2131427340;
            
            public const int normal = 2131427341;
            
            public const int parallax = 2131427357;
            
            public const int parentPanel = 2131427409;
            
            public const int pin = 2131427358;
            
            public const int progress_circular = 2131427334;
            
            public const int progress_horizontal = 2131427335;
            
            public const int radio = 2131427423;
            
            public const int right = 2131427366;
            
            public const int satellite = 2131427342;
            
            public const int screen = 2131427386;
            
            public const int scroll = 2131427355;
            
            public const int scrollIndicatorDown = 2131427417;
            
            public const int scrollIndicatorUp = 2131427414;
            
            public const int scrollView = 2131427415;
            
            public const int scrollable = 2131427375;
            
            public const int search_badge = 2131427433;
            
            public const int search_bar = 2131427432;
            
            public const int search_button = 2131427434;
            
            public const int search_close_btn = 2131427439;
            
            public const int search_edit_frame = 2131427435;
            
            public const int search_go_btn = 2131427441;
            
            public const int search_mag_icon = 2131427436;
            
            public const int search_plate = 2131427437;
            
            public const int search_src_text = 2131427438;
            
            public const int search_voice_btn = 2131427442;
            
            public const int select_dialog_listview = 2131427443;
            
            public const int shortcut = 2131427422;
            
            public const int showCustom = 2131427380;
            
            public const int showHome = 2131427381;
            
            public const int showTitle = 2131427382;
            
            public const int sliding_tabs = 2131427527;
            
            public const int snackbar_action = 2131427451;
            
            public const int snackbar_text = 2131427450;
            
            public const int snap = 2131427356;
            
            public const int spacer = 2131427408;
            
            public const int split_action_bar = 2131427336;
            
            public const int src_atop = 2131427387;
            
            public const int src_in = 2131427388;
            
            public const int src_over = 2131427389;
            
            public const int standard = 2131427345;
            
            public const int start = 2131427367;
            
            public const int status_bar_latest_event_content = 2131427516;
            
            public const int submit_area = 2131427440;
            
            public const int tabMode = 2131427377;
            
            public const int terrain = 2131427343;
            
            public const int text = 2131427524;
            
            public const int text2 = 2131427522;
            
            public const int textSpacerNoButtons = 2131427416;
            
            public const int text_headline = 2131427473;
            
            public const int time = 2131427520;
            
            public const int title = 2131427406;
            
            public const int title_template = 2131427411;
            
            public const int toolbar = 2131427528;
            
            public const int top = 2131427368;
            
            public const int topPanel = 2131427410;
            
            public const int touch_outside = 2131427448;
            
            public const int txtTitle = 2131427444;
            
            public const int txtView = 2131427513;
            
            public const int up = 2131427337;
            
            public const int useLogo = 2131427383;
            
            public const int view_header = 2131427476;
            
            public const int view_offset_helper = 2131427328;
            
            public const int volume_item_container = 2131427504;
            
            public const int web_update_details = 2131427480;
            
            public const int wide = 2131427346;
            
            public const int withText = 2131427396;
            
            public const int wrap_content = 2131427384;
            
            public const int wrapper_attachments = 2131427464;
            
            public const int wrapper_feedback = 2131427459;
            
            public const int wrapper_feedback_scroll = 2131427458;
            
            public const int wrapper_messages = 2131427467;
            
            public const int wrapper_messages_buttons = 2131427469;
            
            static Id() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Integer {
            
            public const int abc_config_activityDefaultDur = 2131230727;
            
            public const int abc_config_activityShortDur = 2131230728;
            
            public const int abc_max_action_buttons = 2131230726;
            
            public const int bottom_sheet_slide_duration = 2131230725;
            
            public const int cancel_button_image_alpha = 2131230729;
            
            public const int design_snackbar_text_max_lines = 2131230724;
            
            public const int google_play_services_version = 2131230720;
            
            public const int mr_controller_volume_group_list_animation_duration_ms = 2131230721;
            
            public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131230722;
            
            public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131230723;
            
            public const int status_bar_notification_info_maxnum = 2131230730;
            
            static Integer() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public partial class Interpolator {
            
            public const int mr_fast_out_slow_in = 2131034112;
            
            public const int mr_linear_out_slow_in = 2131034113;
            
            static Interpolator() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Interpolator() {
            }
        }
    }
}
#pragma warning restore 1591
