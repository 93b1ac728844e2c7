#pragma warning disable 1591

namespace QuavaTia.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {

        public partial class Id {
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id() {
            }
        }

        public partial class Integer {

            // aapt resource value: 0x7f0b0000
            public const int abc_config_activityDefaultDur = 2131427328;

            // aapt resource value: 0x7f0b0001
            public const int abc_config_activityShortDur = 2131427329;

            // aapt resource value: 0x7f0b0002
            public const int app_bar_elevation_anim_duration = 2131427330;

            // aapt resource value: 0x7f0b0003
            public const int bottom_sheet_slide_duration = 2131427331;

            // aapt resource value: 0x7f0b0004
            public const int cancel_button_image_alpha = 2131427332;

            // aapt resource value: 0x7f0b0005
            public const int config_tooltipAnimTime = 2131427333;

            // aapt resource value: 0x7f0b0006
            public const int design_snackbar_text_max_lines = 2131427334;

            // aapt resource value: 0x7f0b0007
            public const int design_tab_indicator_anim_duration_ms = 2131427335;

            // aapt resource value: 0x7f0b0008
            public const int google_play_services_version = 2131427336;

            // aapt resource value: 0x7f0b0009
            public const int hide_password_duration = 2131427337;

            // aapt resource value: 0x7f0b000a
            public const int mtrl_btn_anim_delay_ms = 2131427338;

            // aapt resource value: 0x7f0b000b
            public const int mtrl_btn_anim_duration_ms = 2131427339;

            // aapt resource value: 0x7f0b000c
            public const int mtrl_chip_anim_duration = 2131427340;

            // aapt resource value: 0x7f0b000d
            public const int mtrl_tab_indicator_anim_duration_ms = 2131427341;

            // aapt resource value: 0x7f0b000e
            public const int onboarding_circle_indicator_orientation = 2131427342;

            // aapt resource value: 0x7f0b000f
            public const int show_password_duration = 2131427343;

            // aapt resource value: 0x7f0b0010
            public const int status_bar_notification_info_maxnum = 2131427344;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer() {
            }
        }

        public partial class Interpolator {

            // aapt resource value: 0x7f0c0000
            public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;

            // aapt resource value: 0x7f0c0001
            public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;

            // aapt resource value: 0x7f0c0002
            public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;

            // aapt resource value: 0x7f0c0003
            public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;

            // aapt resource value: 0x7f0c0004
            public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;

            // aapt resource value: 0x7f0c0005
            public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;

            // aapt resource value: 0x7f0c0006
            public const int fast_out_slow_in = 2131492870;

            // aapt resource value: 0x7f0c0007
            public const int mtrl_fast_out_linear_in = 2131492871;

            // aapt resource value: 0x7f0c0008
            public const int mtrl_fast_out_slow_in = 2131492872;

            // aapt resource value: 0x7f0c0009
            public const int mtrl_linear = 2131492873;

            // aapt resource value: 0x7f0c000a
            public const int mtrl_linear_out_slow_in = 2131492874;
            
            static Interpolator() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Interpolator() {
            }
        }

        public partial class Layout {

            // aapt resource value: 0x7f0d0000
            public const int abc_action_bar_title_item = 2131558400;

            // aapt resource value: 0x7f0d0001
            public const int abc_action_bar_up_container = 2131558401;

            // aapt resource value: 0x7f0d0002
            public const int abc_action_menu_item_layout = 2131558402;

            // aapt resource value: 0x7f0d0003
            public const int abc_action_menu_layout = 2131558403;

            // aapt resource value: 0x7f0d0004
            public const int abc_action_mode_bar = 2131558404;

            // aapt resource value: 0x7f0d0005
            public const int abc_action_mode_close_item_material = 2131558405;

            // aapt resource value: 0x7f0d0006
            public const int abc_activity_chooser_view = 2131558406;

            // aapt resource value: 0x7f0d0007
            public const int abc_activity_chooser_view_list_item = 2131558407;

            // aapt resource value: 0x7f0d0008
            public const int abc_alert_dialog_button_bar_material = 2131558408;

            // aapt resource value: 0x7f0d0009
            public const int abc_alert_dialog_material = 2131558409;

            // aapt resource value: 0x7f0d000a
            public const int abc_alert_dialog_title_material = 2131558410;
            // aapt resource value: 0x7f0d000b
            public const int abc_cascading_menu_item_layout = 2131558411;

            // aapt resource value: 0x7f0d000c
            public const int abc_dialog_title_material = 2131558412;

            // aapt resource value: 0x7f0d000d
            public const int abc_expanded_menu_layout = 2131558413;

            // aapt resource value: 0x7f0d000e
            public const int abc_list_menu_item_checkbox = 2131558414;

            // aapt resource value: 0x7f0d000f
            public const int abc_list_menu_item_icon = 2131558415;

            // aapt resource value: 0x7f0d0010
            public const int abc_list_menu_item_layout = 2131558416;

            // aapt resource value: 0x7f0d0011
            public const int abc_list_menu_item_radio = 2131558417;

            // aapt resource value: 0x7f0d0012
            public const int abc_popup_menu_header_item_layout = 2131558418;

            // aapt resource value: 0x7f0d0013
            public const int abc_popup_menu_item_layout = 2131558419;

            // aapt resource value: 0x7f0d0014
            public const int abc_screen_content_include = 2131558420;

            // aapt resource value: 0x7f0d0015
            public const int abc_screen_simple = 2131558421;

            // aapt resource value: 0x7f0d0016
            public const int abc_screen_simple_overlay_action_mode = 2131558422;

            // aapt resource value: 0x7f0d0017
            public const int abc_screen_toolbar = 2131558423;

            // aapt resource value: 0x7f0d0018
            public const int abc_search_dropdown_item_icons_2line = 2131558424;

            // aapt resource value: 0x7f0d0019
            public const int abc_search_view = 2131558425;

            // aapt resource value: 0x7f0d001a
            public const int abc_select_dialog_material = 2131558426;

            // aapt resource value: 0x7f0d001b
            public const int abc_tooltip = 2131558427;

            // aapt resource value: 0x7f0d001c
            public const int account_merge = 2131558428;

            // aapt resource value: 0x7f0d001d
            public const int activity_add_documentnumber = 2131558429;

            // aapt resource value: 0x7f0d001e
            public const int activity_add_supply = 2131558430;

            // aapt resource value: 0x7f0d001f
            public const int activity_agreement_approved = 2131558431;

            // aapt resource value: 0x7f0d0020
            public const int activity_agreement_central_risk = 2131558432;

            // aapt resource value: 0x7f0d0021
            public const int activity_agreement_error_process = 2131558433;

            // aapt resource value: 0x7f0d0022
            public const int activity_agreement_info = 2131558434;

            // aapt resource value: 0x7f0d0023
            public const int activity_agreement_not_allowed = 2131558435;

            // aapt resource value: 0x7f0d0024
            public const int activity_agreement_request = 2131558436;

            // aapt resource value: 0x7f0d0025
            public const int activity_agreement_terms_and_conditions = 2131558437;

            // aapt resource value: 0x7f0d0026
            public const int activity_ats = 2131558438;

            // aapt resource value: 0x7f0d0027
            public const int activity_ats_generate = 2131558439;

            // aapt resource value: 0x7f0d0028
            public const int activity_biometric = 2131558440;

            // aapt resource value: 0x7f0d0029
            public const int activity_blackout_list_supply = 2131558441;

            // aapt resource value: 0x7f0d002a
            public const int activity_blackout_report = 2131558442;

            // aapt resource value: 0x7f0d002b
            public const int activity_blackout_schedule = 2131558443;

            // aapt resource value: 0x7f0d002c
            public const int activity_blackout_summary = 2131558444;

            // aapt resource value: 0x7f0d002d
            public const int activity_branches_and_payments = 2131558445;

            // aapt resource value: 0x7f0d002e
            public const int activity_carousel = 2131558446;

            // aapt resource value: 0x7f0d0030
            public const int activity_cases_status = 2131558448;

            // aapt resource value: 0x7f0d002f
            public const int activity_case_detail = 2131558447;

            // aapt resource value: 0x7f0d0033
            public const int activity_changepassword = 2131558451;

            // aapt resource value: 0x7f0d0031
            public const int activity_change_password = 2131558449;

            // aapt resource value: 0x7f0d0032
            public const int activity_change_username = 2131558450;

            // aapt resource value: 0x7f0d0034
            public const int activity_chat_to_attention = 2131558452;

            // aapt resource value: 0x7f0d0035
            public const int activity_check_in = 2131558453;

            // aapt resource value: 0x7f0d0036
            public const int activity_check_in_business = 2131558454;

            // aapt resource value: 0x7f0d0037
            public const int activity_client_help = 2131558455;

            // aapt resource value: 0x7f0d0038
            public const int activity_completion = 2131558456;

            // aapt resource value: 0x7f0d0039
            public const int activity_completion_consent = 2131558457;

            // aapt resource value: 0x7f0d003a
            public const int activity_connect = 2131558458;

            // aapt resource value: 0x7f0d003b
            public const int activity_contact_form_report = 2131558459;

            // aapt resource value: 0x7f0d003c
            public const int activity_contact_form_summary = 2131558460;

            // aapt resource value: 0x7f0d003d
            public const int activity_contact_list_supply = 2131558461;

            // aapt resource value: 0x7f0d003e
            public const int activity_credit_card_space = 2131558462;

            // aapt resource value: 0x7f0d003f
            public const int activity_credit_card_space_detail = 2131558463;

            // aapt resource value: 0x7f0d0040
            public const int activity_custom_carousel = 2131558464;

            // aapt resource value: 0x7f0d0041
            public const int activity_digital_agreements = 2131558465;

            // aapt resource value: 0x7f0d0043
            public const int activity_editprofile = 2131558467;

            // aapt resource value: 0x7f0d0042
            public const int activity_edit_personal_data = 2131558466;

            // aapt resource value: 0x7f0d0044
            public const int activity_emergency = 2131558468;

            // aapt resource value: 0x7f0d0045
            public const int activity_failure_at_home = 2131558469;

            // aapt resource value: 0x7f0d0046
            public const int activity_failure_at_home_info = 2131558470;

            // aapt resource value: 0x7f0d0047
            public const int activity_finish_check_in = 2131558471;

            // aapt resource value: 0x7f0d0048
            public const int activity_help_meter_reading = 2131558472;

            // aapt resource value: 0x7f0d0049
            public const int activity_historical_consumptions = 2131558473;

            // aapt resource value: 0x7f0d004a
            public const int activity_historical_invoices = 2131558474;

            // aapt resource value: 0x7f0d004b
            public const int activity_historical_payments = 2131558475;

            // aapt resource value: 0x7f0d004c
            public const int activity_historical_payments_detail_payment = 2131558476;

            // aapt resource value: 0x7f0d004e
            public const int activity_invoices_calendar = 2131558478;

            // aapt resource value: 0x7f0d004d
            public const int activity_invoice_subscribe_list = 2131558477;

            // aapt resource value: 0x7f0d004f
            public const int activity_login = 2131558479;

            // aapt resource value: 0x7f0d0050
            public const int activity_main = 2131558480;

            // aapt resource value: 0x7f0d0051
            public const int activity_make_turn = 2131558481;

            // aapt resource value: 0x7f0d0052
            public const int activity_measurer_help = 2131558482;

            // aapt resource value: 0x7f0d0053
            public const int activity_merge = 2131558483;

            // aapt resource value: 0x7f0d0054
            public const int activity_meter_reading = 2131558484;

            // aapt resource value: 0x7f0d0055
            public const int activity_meter_reading_photo = 2131558485;

            // aapt resource value: 0x7f0d0056
            public const int activity_notification = 2131558486;

            // aapt resource value: 0x7f0d0057
            public const int activity_notification_delete = 2131558487;

            // aapt resource value: 0x7f0d0058
            public const int activity_onboarding = 2131558488;

            // aapt resource value: 0x7f0d0059
            public const int activity_open_invoice = 2131558489;

            // aapt resource value: 0x7f0d005a
            public const int activity_other_payment_methods = 2131558490;

            // aapt resource value: 0x7f0d005b
            public const int activity_password_recovery = 2131558491;

            // aapt resource value: 0x7f0d005c
            public const int activity_password_recovery_enter_username = 2131558492;

            // aapt resource value: 0x7f0d005d
            public const int activity_password_recovery_old = 2131558493;

            // aapt resource value: 0x7f0d005f
            public const int activity_payment_detail = 2131558495;

            // aapt resource value: 0x7f0d005e
            public const int activity_pay_document = 2131558494;

            // aapt resource value: 0x7f0d0060
            public const int activity_private_payment_gateway = 2131558496;

            // aapt resource value: 0x7f0d0061
            public const int activity_private_payment_method = 2131558497;

            // aapt resource value: 0x7f0d0062
            public const int activity_private_payment_result = 2131558498;

            // aapt resource value: 0x7f0d0063
            public const int activity_private_payment_selection = 2131558499;

            // aapt resource value: 0x7f0d0064
            public const int activity_products = 2131558500;

            // aapt resource value: 0x7f0d0065
            public const int activity_public_blackout = 2131558501;

            // aapt resource value: 0x7f0d0066
            public const int activity_public_form = 2131558502;

            // aapt resource value: 0x7f0d0067
            public const int activity_public_home = 2131558503;

            // aapt resource value: 0x7f0d0068
            public const int activity_public_home_select_register = 2131558504;

            // aapt resource value: 0x7f0d0069
            public const int activity_public_payment_gateway = 2131558505;

            // aapt resource value: 0x7f0d006a
            public const int activity_public_payment_method = 2131558506;

            // aapt resource value: 0x7f0d006b
            public const int activity_public_payment_result = 2131558507;

            // aapt resource value: 0x7f0d006c
            public const int activity_public_payment_selection = 2131558508;

            // aapt resource value: 0x7f0d006d
            public const int activity_public_summary = 2131558509;

            // aapt resource value: 0x7f0d006e
            public const int activity_recover_username_enter_document = 2131558510;

            // aapt resource value: 0x7f0d006f
            public const int activity_recover_username_new_username = 2131558511;

            // aapt resource value: 0x7f0d0070
            public const int activity_register = 2131558512;

            // aapt resource value: 0x7f0d0071
            public const int activity_registration_fast = 2131558513;

            // aapt resource value: 0x7f0d0072
            public const int activity_registration_fast_two = 2131558514;

            // aapt resource value: 0x7f0d0073
            public const int activity_reverse_merge = 2131558515;

            // aapt resource value: 0x7f0d0074
            public const int activity_schedule_appointment = 2131558516;

            // aapt resource value: 0x7f0d0075
            public const int activity_search_invoices_calendar = 2131558517;

            // aapt resource value: 0x7f0d0077
            public const int activity_selectdocument = 2131558519;

            // aapt resource value: 0x7f0d0076
            public const int activity_select_username = 2131558518;

            // aapt resource value: 0x7f0d0078
            public const int activity_smartmeter_detail = 2131558520;

            // aapt resource value: 0x7f0d0079
            public const int activity_smartmeter_historical_consumption = 2131558521;

            // aapt resource value: 0x7f0d007a
            public const int activity_street_lighting = 2131558522;

            // aapt resource value: 0x7f0d007b
            public const int activity_supply_list = 2131558523;

            // aapt resource value: 0x7f0d007c
            public const int activity_supply_list_delete = 2131558524;

            // aapt resource value: 0x7f0d007d
            public const int activity_validate_session = 2131558525;

            // aapt resource value: 0x7f0d007e
            public const int activity_validate_supply = 2131558526;

            // aapt resource value: 0x7f0d007f
            public const int activity_verify_otp = 2131558527;

            // aapt resource value: 0x7f0d0080
            public const int activity_virtual_invoice_suscribe = 2131558528;

            // aapt resource value: 0x7f0d0081
            public const int agree_payment_terms = 2131558529;

            // aapt resource value: 0x7f0d0082
            public const int agree_privacy_condition = 2131558530;

            // aapt resource value: 0x7f0d0083
            public const int agree_terms_and_condition = 2131558531;

            // aapt resource value: 0x7f0d0084
            public const int agree_terms_and_condition_uid = 2131558532;

            // aapt resource value: 0x7f0d0085
            public const int app_bar = 2131558533;

            // aapt resource value: 0x7f0d0086
            public const int app_bar_login = 2131558534;

            // aapt resource value: 0x7f0d0087
            public const int attach_photo = 2131558535;

            // aapt resource value: 0x7f0d0088
            public const int bottom_nav_menu = 2131558536;

            // aapt resource value: 0x7f0d0089
            public const int browser_actions_context_menu_page = 2131558537;

            // aapt resource value: 0x7f0d008a
            public const int browser_actions_context_menu_row = 2131558538;

            // aapt resource value: 0x7f0d008b
            public const int case_item = 2131558539;

            // aapt resource value: 0x7f0d008c
            public const int content_main = 2131558540;

            // aapt resource value: 0x7f0d008d
            public const int custom_dialog = 2131558541;

            // aapt resource value: 0x7f0d008e
            public const int custom_dropdown = 2131558542;

            // aapt resource value: 0x7f0d008f
            public const int custom_spinner = 2131558543;

            // aapt resource value: 0x7f0d0090
            public const int custom_toolbar = 2131558544;

            // aapt resource value: 0x7f0d0091
            public const int design_bottom_navigation_item = 2131558545;

            // aapt resource value: 0x7f0d0092
            public const int design_bottom_sheet_dialog = 2131558546;

            // aapt resource value: 0x7f0d0093
            public const int design_layout_snackbar = 2131558547;

            // aapt resource value: 0x7f0d0094
            public const int design_layout_snackbar_include = 2131558548;

            // aapt resource value: 0x7f0d0095
            public const int design_layout_tab_icon = 2131558549;

            // aapt resource value: 0x7f0d0096
            public const int design_layout_tab_text = 2131558550;

            // aapt resource value: 0x7f0d0097
            public const int design_menu_item_action_area = 2131558551;

            // aapt resource value: 0x7f0d0098
            public const int design_navigation_item = 2131558552;

            // aapt resource value: 0x7f0d0099
            public const int design_navigation_item_header = 2131558553;

            // aapt resource value: 0x7f0d009a
            public const int design_navigation_item_separator = 2131558554;

            // aapt resource value: 0x7f0d009b
            public const int design_navigation_item_subheader = 2131558555;

            // aapt resource value: 0x7f0d009c
            public const int design_navigation_menu = 2131558556;

            // aapt resource value: 0x7f0d009d
            public const int design_navigation_menu_item = 2131558557;

            // aapt resource value: 0x7f0d009e
            public const int design_text_input_password_icon = 2131558558;

            // aapt resource value: 0x7f0d009f
            public const int dialog_app_settings = 2131558559;

            // aapt resource value: 0x7f0d00a0
            public const int dialog_close_session = 2131558560;

            // aapt resource value: 0x7f0d00a3
            public const int dialog_deleteuser = 2131558563;

            // aapt resource value: 0x7f0d00a1
            public const int dialog_delete_notification = 2131558561;

            // aapt resource value: 0x7f0d00a2
            public const int dialog_delete_supply = 2131558562;

            // aapt resource value: 0x7f0d00a4
            public const int dialog_digital_agreement = 2131558564;

            // aapt resource value: 0x7f0d00a5
            public const int dialog_existing_supply = 2131558565;

            // aapt resource value: 0x7f0d00a6
            public const int dialog_generic = 2131558566;

            // aapt resource value: 0x7f0d00a7
            public const int dialog_generic_error = 2131558567;

            // aapt resource value: 0x7f0d00a8
            public const int dialog_generic_notconnection = 2131558568;

            // aapt resource value: 0x7f0d00a9
            public const int dialog_generic_success = 2131558569;

            // aapt resource value: 0x7f0d00aa
            public const int dialog_generic_two_actions = 2131558570;

            // aapt resource value: 0x7f0d00ab
            public const int dialog_generic_update = 2131558571;

            // aapt resource value: 0x7f0d00ac
            public const int dialog_generic_warning = 2131558572;

            // aapt resource value: 0x7f0d00ad
            public const int dialog_loading = 2131558573;

            // aapt resource value: 0x7f0d00ae
            public const int dialog_loadingwhite = 2131558574;

            // aapt resource value: 0x7f0d00af
            public const int dialog_message_actiondismiss = 2131558575;

            // aapt resource value: 0x7f0d00b0
            public const int dialog_message_actiondismiss_br = 2131558576;

            // aapt resource value: 0x7f0d00b1
            public const int dialog_meter_reading_measurer_one = 2131558577;

            // aapt resource value: 0x7f0d00b2
            public const int dialog_meter_reading_measurer_two = 2131558578;

            // aapt resource value: 0x7f0d00b3
            public const int dialog_not_confirm = 2131558579;

            // aapt resource value: 0x7f0d00b4
            public const int dialog_registered_user = 2131558580;

            // aapt resource value: 0x7f0d00b5
            public const int electronic_notif_view_consents = 2131558581;

            // aapt resource value: 0x7f0d00b6
            public const int emergency_find_address_by_text = 2131558582;

            // aapt resource value: 0x7f0d00b7
            public const int empty_search_list = 2131558583;

            // aapt resource value: 0x7f0d00b8
            public const int error_historical_without_data = 2131558584;

            // aapt resource value: 0x7f0d00b9
            public const int error_not_connection = 2131558585;

            // aapt resource value: 0x7f0d00ba
            public const int error_not_supply = 2131558586;

            // aapt resource value: 0x7f0d00bb
            public const int error_retry = 2131558587;

            // aapt resource value: 0x7f0d00bc
            public const int fingerprint_dialog_layout = 2131558588;

            // aapt resource value: 0x7f0d00bd
            public const int fragment_ats_approved = 2131558589;

            // aapt resource value: 0x7f0d00be
            public const int fragment_ats_disapproved = 2131558590;

            // aapt resource value: 0x7f0d00bf
            public const int fragment_ats_process = 2131558591;

            // aapt resource value: 0x7f0d00c0
            public const int fragment_attach_photo = 2131558592;

            // aapt resource value: 0x7f0d00c1
            public const int fragment_blackout_schedule_map = 2131558593;

            // aapt resource value: 0x7f0d00c2
            public const int fragment_branches_payment_map = 2131558594;

            // aapt resource value: 0x7f0d00c3
            public const int fragment_cases = 2131558595;

            // aapt resource value: 0x7f0d00c4
            public const int fragment_contact_view = 2131558596;

            // aapt resource value: 0x7f0d00c5
            public const int fragment_credit_card_noinfo = 2131558597;

            // aapt resource value: 0x7f0d00c6
            public const int fragment_credit_card_space_detail = 2131558598;

            // aapt resource value: 0x7f0d00c7
            public const int fragment_emergency_map = 2131558599;

            // aapt resource value: 0x7f0d00c8
            public const int fragment_emergency_report = 2131558600;

            // aapt resource value: 0x7f0d00c9
            public const int fragment_emergency_summary = 2131558601;

            // aapt resource value: 0x7f0d00ca
            public const int fragment_emergency_view = 2131558602;

            // aapt resource value: 0x7f0d00cb
            public const int fragment_error_general = 2131558603;

            // aapt resource value: 0x7f0d00cc
            public const int fragment_error_internet = 2131558604;

            // aapt resource value: 0x7f0d00cd
            public const int fragment_error_previous_payments = 2131558605;

            // aapt resource value: 0x7f0d00ce
            public const int fragment_historical_invoices = 2131558606;

            // aapt resource value: 0x7f0d00cf
            public const int fragment_historical_payments = 2131558607;

            // aapt resource value: 0x7f0d00d0
            public const int fragment_meter_reading_carousel = 2131558608;

            // aapt resource value: 0x7f0d00d1
            public const int fragment_meter_reading_form = 2131558609;

            // aapt resource value: 0x7f0d00d2
            public const int fragment_meter_reading_out_range_error = 2131558610;

            // aapt resource value: 0x7f0d00d5
            public const int fragment_meter_reading_pages = 2131558613;

            // aapt resource value: 0x7f0d00d3
            public const int fragment_meter_reading_page_one = 2131558611;

            // aapt resource value: 0x7f0d00d4
            public const int fragment_meter_reading_page_two = 2131558612;

            // aapt resource value: 0x7f0d00d6
            public const int fragment_meter_reading_response = 2131558614;

            // aapt resource value: 0x7f0d00d7
            public const int fragment_meter_reading_summary = 2131558615;

            // aapt resource value: 0x7f0d00d8
            public const int fragment_my_evvanix = 2131558616;

            // aapt resource value: 0x7f0d00db
            public const int fragment_notification_detail = 2131558619;

            // aapt resource value: 0x7f0d00dc
            public const int fragment_notification_list = 2131558620;

            // aapt resource value: 0x7f0d00d9
            public const int fragment_no_cases_found = 2131558617;

            // aapt resource value: 0x7f0d00da
            public const int fragment_no_data_historical = 2131558618;

            // aapt resource value: 0x7f0d00dd
            public const int fragment_password_recovery = 2131558621;

            // aapt resource value: 0x7f0d00de
            public const int fragment_password_recovery_validation = 2131558622;

            // aapt resource value: 0x7f0d00df
            public const int fragment_payment_view = 2131558623;

            // aapt resource value: 0x7f0d00e0
            public const int fragment_register = 2131558624;

            // aapt resource value: 0x7f0d00e1
            public const int fragment_register_verification = 2131558625;

            // aapt resource value: 0x7f0d00e2
            public const int fragment_resume = 2131558626;

            // aapt resource value: 0x7f0d00e3
            public const int fragment_service_photo = 2131558627;

            // aapt resource value: 0x7f0d00e4
            public const int fragment_street_lighting_map = 2131558628;

            // aapt resource value: 0x7f0d00e5
            public const int fragment_street_lighting_report = 2131558629;

            // aapt resource value: 0x7f0d00e6
            public const int fragment_street_lighting_summary = 2131558630;

            // aapt resource value: 0x7f0d00e7
            public const int fragment_supplies = 2131558631;

            // aapt resource value: 0x7f0d00e8
            public const int general_info_supply = 2131558632;

            // aapt resource value: 0x7f0d00e9
            public const int general_info_supply_public = 2131558633;

            // aapt resource value: 0x7f0d00ea
            public const int graph_consumptions = 2131558634;

            // aapt resource value: 0x7f0d00eb
            public const int graphic_bar_item_layout = 2131558635;

            // aapt resource value: 0x7f0d00ec
            public const int graphic_bar_layout = 2131558636;

            // aapt resource value: 0x7f0d00ed
            public const int grid_item = 2131558637;

            // aapt resource value: 0x7f0d00ee
            public const int historical_invoice_item = 2131558638;

            // aapt resource value: 0x7f0d00ef
            public const int historical_payment_item = 2131558639;

            // aapt resource value: 0x7f0d00f0
            public const int ime_base_split_test_activity = 2131558640;

            // aapt resource value: 0x7f0d00f1
            public const int ime_secondary_split_test_activity = 2131558641;

            // aapt resource value: 0x7f0d00f2
            public const int item_divider = 2131558642;

            // aapt resource value: 0x7f0d00f3
            public const int item_divider_vertical = 2131558643;

            // aapt resource value: 0x7f0d00f4
            public const int item_notification = 2131558644;

            // aapt resource value: 0x7f0d00f5
            public const int item_notification_delete = 2131558645;

            // aapt resource value: 0x7f0d00f6
            public const int item_search_address = 2131558646;

            // aapt resource value: 0x7f0d00f7
            public const int layout_form_response = 2131558647;

            // aapt resource value: 0x7f0d00f8
            public const int listsupply = 2131558648;

            // aapt resource value: 0x7f0d00f9
            public const int loading_white = 2131558649;

            // aapt resource value: 0x7f0d00fa
            public const int meter_reading_custom_carousel = 2131558650;

            // aapt resource value: 0x7f0d00fb
            public const int meter_reading_custom_photo_preview = 2131558651;

            // aapt resource value: 0x7f0d00fc
            public const int mtrl_layout_snackbar = 2131558652;

            // aapt resource value: 0x7f0d00fd
            public const int mtrl_layout_snackbar_include = 2131558653;

            // aapt resource value: 0x7f0d00fe
            public const int not_gps = 2131558654;

            // aapt resource value: 0x7f0d00ff
            public const int notification_action = 2131558655;

            // aapt resource value: 0x7f0d0100
            public const int notification_action_tombstone = 2131558656;

            // aapt resource value: 0x7f0d0101
            public const int notification_badge = 2131558657;

            // aapt resource value: 0x7f0d0102
            public const int notification_empty_list = 2131558658;

            // aapt resource value: 0x7f0d0103
            public const int notification_media_action = 2131558659;

            // aapt resource value: 0x7f0d0104
            public const int notification_media_cancel_action = 2131558660;

            // aapt resource value: 0x7f0d0105
            public const int notification_template_big_media = 2131558661;

            // aapt resource value: 0x7f0d0106
            public const int notification_template_big_media_custom = 2131558662;

            // aapt resource value: 0x7f0d0107
            public const int notification_template_big_media_narrow = 2131558663;

            // aapt resource value: 0x7f0d0108
            public const int notification_template_big_media_narrow_custom = 2131558664;

            // aapt resource value: 0x7f0d0109
            public const int notification_template_custom_big = 2131558665;

            // aapt resource value: 0x7f0d010a
            public const int notification_template_icon_group = 2131558666;

            // aapt resource value: 0x7f0d010b
            public const int notification_template_lines_media = 2131558667;

            // aapt resource value: 0x7f0d010c
            public const int notification_template_media = 2131558668;

            // aapt resource value: 0x7f0d010d
            public const int notification_template_media_custom = 2131558669;

            // aapt resource value: 0x7f0d010e
            public const int notification_template_part_chronometer = 2131558670;

            // aapt resource value: 0x7f0d010f
            public const int notification_template_part_time = 2131558671;

            // aapt resource value: 0x7f0d0110
            public const int open_invoice_empty = 2131558672;

            // aapt resource value: 0x7f0d0111
            public const int open_invoice_err_cant_process = 2131558673;

            // aapt resource value: 0x7f0d0112
            public const int open_invoice_item = 2131558674;

            // aapt resource value: 0x7f0d0113
            public const int open_invoice_old_debt = 2131558675;

            // aapt resource value: 0x7f0d0114
            public const int open_invoice_successful = 2131558676;

            // aapt resource value: 0x7f0d0115
            public const int open_invoice_website_error = 2131558677;

            // aapt resource value: 0x7f0d0116
            public const int password_validation = 2131558678;

            // aapt resource value: 0x7f0d0117
            public const int public_supply_bar = 2131558679;
            // aapt resource value: 0x7f0d0118
            public const int recycler_historical_consumptions = 2131558680;

            // aapt resource value: 0x7f0d0119
            public const int recycler_payment_methods = 2131558681;

            // aapt resource value: 0x7f0d011a
            public const int recycler_payment_selection = 2131558682;

            // aapt resource value: 0x7f0d011b
            public const int recycler_smartmeter_historical_consumption = 2131558683;

            // aapt resource value: 0x7f0d011c
            public const int resume_chart = 2131558684;

            // aapt resource value: 0x7f0d011d
            public const int resume_data = 2131558685;

            // aapt resource value: 0x7f0d011e
            public const int resume_info_debts = 2131558686;

            // aapt resource value: 0x7f0d011f
            public const int resume_info_user = 2131558687;

            // aapt resource value: 0x7f0d0120
            public const int resume_invoice_suscribe = 2131558688;

            // aapt resource value: 0x7f0d0121
            public const int resume_other_options = 2131558689;

            // aapt resource value: 0x7f0d0122
            public const int root_manager_layout = 2131558690;

            // aapt resource value: 0x7f0d0123
            public const int row_chanelpay = 2131558691;

            // aapt resource value: 0x7f0d0124
            public const int row_suscribe_supplyselector = 2131558692;

            // aapt resource value: 0x7f0d0125
            public const int select_dialog_item_material = 2131558693;

            // aapt resource value: 0x7f0d0126
            public const int select_dialog_multichoice_material = 2131558694;

            // aapt resource value: 0x7f0d0127
            public const int select_dialog_singlechoice_material = 2131558695;

            // aapt resource value: 0x7f0d0128
            public const int smartmeter_chart = 2131558696;

            // aapt resource value: 0x7f0d0129
            public const int sslexception_manager_layout = 2131558697;

            // aapt resource value: 0x7f0d012a
            public const int street_lighting_information_fragment = 2131558698;

            // aapt resource value: 0x7f0d012b
            public const int supply_item = 2131558699;

            // aapt resource value: 0x7f0d012c
            public const int support_simple_spinner_dropdown_item = 2131558700;

            // aapt resource value: 0x7f0d012d
            public const int table_historical_payment = 2131558701;

            // aapt resource value: 0x7f0d012e
            public const int terms_and_condition_view = 2131558702;

            // aapt resource value: 0x7f0d012f
            public const int terms_and_condition_view_consents = 2131558703;

            // aapt resource value: 0x7f0d0130
            public const int text_image_component = 2131558704;

            // aapt resource value: 0x7f0d0131
            public const int view_state_component_layout = 2131558705;

            // aapt resource value: 0x7f0d0132
            public const int webview = 2131558706;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout() {
            }
        }

        public partial class Menu {

            // aapt resource value: 0x7f0e0000
            public const int bottom_navigation_menu = 2131623936;
            
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Menu() {
            }
        }

        public partial class Mipmap {

            // aapt resource value: 0x7f0f0000
            public const int ic_logo_evvanix = 2131689472;

            // aapt resource value: 0x7f0f0001
            public const int ic_logo_evvanix_round = 2131689473;
            
            static Mipmap() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Mipmap() {
            }
        }

        public partial class Raw {

            // aapt resource value: 0x7f100000
            public const int firebase_common_keep = 2131755008;
            
            static Raw() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Raw() {
            }
        }
    }
}
#pragma warning restore 1591
