#pragma warning disable 1591

namespace QuavaTia.Droid {
    
    
    public partial class Resource {
        
        public partial class String {
            
            // aapt resource value: 2131820545
            public const int abc_action_bar_home_description = 2131820545;
            
            // aapt resource value: 2131820546
            public const int abc_action_bar_up_description = 2131820546;
            
            // aapt resource value: 2131820547
            public const int abc_action_menu_overflow_description = 2131820547;
            
            // aapt resource value: 2131820548
            public const int abc_action_mode_done = 2131820548;
            
            // aapt resource value: 2131820550
            public const int abc_activitychooserview_choose_application = 2131820550;
            
            // aapt resource value: 2131820549
            public const int abc_activity_chooser_view_see_all = 2131820549;
            
            // aapt resource value: 2131820551
            public const int abc_capital_off = 2131820551;
            
            // aapt resource value: 2131820552
            public const int abc_capital_on = 2131820552;
            
            // aapt resource value: 2131820553
            public const int abc_menu_alt_shortcut_label = 2131820553;
            
            // aapt resource value: 2131820554
            public const int abc_menu_ctrl_shortcut_label = 2131820554;
            
            // aapt resource value: 2131820555
            public const int abc_menu_delete_shortcut_label = 2131820555;
            
            // aapt resource value: 2131820556
            public const int abc_menu_enter_shortcut_label = 2131820556;
            
            // aapt resource value: 2131820557
            public const int abc_menu_function_shortcut_label = 2131820557;
            
            // aapt resource value: 2131820558
            public const int abc_menu_meta_shortcut_label = 2131820558;
            
            // aapt resource value: 2131820559
            public const int abc_menu_shift_shortcut_label = 2131820559;
            
            // aapt resource value: 2131820560
            public const int abc_menu_space_shortcut_label = 2131820560;
            
            // aapt resource value: 2131820561
            public const int abc_menu_sym_shortcut_label = 2131820561;
            
            // aapt resource value: 2131820562
            public const int abc_prepend_shortcut_label = 2131820562;
            
            // aapt resource value: 2131820564
            public const int abc_searchview_description_clear = 2131820564;
            
            // aapt resource value: 2131820565
            public const int abc_searchview_description_query = 2131820565;
            
            // aapt resource value: 2131820566
            public const int abc_searchview_description_search = 2131820566;
            
            // aapt resource value: 2131820567
            public const int abc_searchview_description_submit = 2131820567;
            
            // aapt resource value: 2131820568
            public const int abc_searchview_description_voice = 2131820568;
            
            // aapt resource value: 2131820563
            public const int abc_search_hint = 2131820563;
            
            // aapt resource value: 2131820569
            public const int abc_shareactionprovider_share_with = 2131820569;
            
            // aapt resource value: 2131820570
            public const int abc_shareactionprovider_share_with_application = 2131820570;
            
            // aapt resource value: 2131820571
            public const int abc_toolbar_collapse_description = 2131820571;
            
            // aapt resource value: 2131820572
            public const int account_invalid = 2131820572;
            
            // aapt resource value: 2131820573
            public const int account_is_in_billing_period = 2131820573;
            
            // aapt resource value: 2131820574
            public const int @add = 2131820574;
            
            // aapt resource value: 2131820587
            public const int address = 2131820587;
            
            // aapt resource value: 2131820575
            public const int add_personalid_error = 2131820575;
            
            // aapt resource value: 2131820576
            public const int add_supply_client_hint = 2131820576;
            
            // aapt resource value: 2131820577
            public const int add_supply_delete_toolbar_text = 2131820577;
            
            // aapt resource value: 2131820578
            public const int add_supply_invalid_number_client = 2131820578;
            
            // aapt resource value: 2131820579
            public const int add_supply_invalid_number_measurer = 2131820579;
            
            // aapt resource value: 2131820580
            public const int add_supply_list_add_account = 2131820580;
            
            // aapt resource value: 2131820581
            public const int add_supply_list_title_text = 2131820581;
            
            // aapt resource value: 2131820582
            public const int add_supply_measurer_hint = 2131820582;
            
            // aapt resource value: 2131820583
            public const int add_supply_my_account = 2131820583;
            
            // aapt resource value: 2131820584
            public const int add_supply_number_client_hint = 2131820584;
            
            // aapt resource value: 2131820585
            public const int add_supply_number_client_measurer = 2131820585;
            
            // aapt resource value: 2131820586
            public const int add_supply_title_text = 2131820586;
            
            // aapt resource value: 2131820588
            public const int agreement_denegate_body = 2131820588;
            
            // aapt resource value: 2131820589
            public const int agreement_denegate_title = 2131820589;
            
            // aapt resource value: 2131820590
            public const int agreement_go_to_resume = 2131820590;
            
            // aapt resource value: 2131820591
            public const int agreement_info_subtitle_debt = 2131820591;
            
            // aapt resource value: 2131820592
            public const int agreement_info_subtitle_initial_fee = 2131820592;
            
            // aapt resource value: 2131820593
            public const int agreement_info_subtitle_interest_agreement = 2131820593;
            
            // aapt resource value: 2131820594
            public const int agreement_info_subtitle_number_quotes = 2131820594;
            
            // aapt resource value: 2131820595
            public const int agreement_info_subtitle_quota_value = 2131820595;
            
            // aapt resource value: 2131820596
            public const int agreement_info_subtitle_total_credit = 2131820596;
            
            // aapt resource value: 2131820597
            public const int agreement_info_text_debt_one = 2131820597;
            
            // aapt resource value: 2131820598
            public const int agreement_info_text_debt_three = 2131820598;
            
            // aapt resource value: 2131820599
            public const int agreement_info_text_debt_two = 2131820599;
            
            // aapt resource value: 2131820600
            public const int agreement_info_text_initial_fee = 2131820600;
            
            // aapt resource value: 2131820601
            public const int agreement_info_text_interest_agreement = 2131820601;
            
            // aapt resource value: 2131820602
            public const int agreement_info_text_number_quotes = 2131820602;
            
            // aapt resource value: 2131820603
            public const int agreement_info_text_quota_value = 2131820603;
            
            // aapt resource value: 2131820604
            public const int agreement_info_text_total_credit = 2131820604;
            
            // aapt resource value: 2131820605
            public const int agreement_info_title = 2131820605;
            
            // aapt resource value: 2131820606
            public const int amount = 2131820606;
            
            // aapt resource value: 2131820607
            public const int amount_paid = 2131820607;
            
            // aapt resource value: 2131820608
            public const int androidx_startup = 2131820608;
            
            // aapt resource value: 2131820610
            public const int appbar_scrolling_view_behavior = 2131820610;
            
            // aapt resource value: 2131820609
            public const int app_name = 2131820609;
            
            // aapt resource value: 2131820611
            public const int ats = 2131820611;
            
            // aapt resource value: 2131820612
            public const int ats_disapproved_title = 2131820612;
            
            // aapt resource value: 2131820613
            public const int ats_go_to_resume = 2131820613;
            
            // aapt resource value: 2131820614
            public const int ats_new_payment_date = 2131820614;
            
            // aapt resource value: 2131820615
            public const int ats_payment_deadline = 2131820615;
            
            // aapt resource value: 2131820616
            public const int ats_payment_disclaimer = 2131820616;
            
            // aapt resource value: 2131820617
            public const int ats_pending_body = 2131820617;
            
            // aapt resource value: 2131820618
            public const int ats_pending_title = 2131820618;
            
            // aapt resource value: 2131820619
            public const int ats_registered_payment_term = 2131820619;
            
            // aapt resource value: 2131820620
            public const int ats_registered_payment_term_1 = 2131820620;
            
            // aapt resource value: 2131820622
            public const int ats_successful_payment_term = 2131820622;
            
            // aapt resource value: 2131820621
            public const int ats_success_info = 2131820621;
            
            // aapt resource value: 2131820623
            public const int ats_valid_body = 2131820623;
            
            // aapt resource value: 2131820624
            public const int ats_valid_title = 2131820624;
            
            // aapt resource value: 2131820625
            public const int ats_we_have_sent_an_email = 2131820625;
            
            // aapt resource value: 2131820626
            public const int ats_without_finance_charges = 2131820626;
            
            // aapt resource value: 2131820627
            public const int attach_photo_camera = 2131820627;
            
            // aapt resource value: 2131820628
            public const int attach_photo_choise_photo = 2131820628;
            
            // aapt resource value: 2131820629
            public const int attach_photo_gallery = 2131820629;
            
            // aapt resource value: 2131820630
            public const int attach_phpto_send_one_photo = 2131820630;
            
            // aapt resource value: 2131820631
            public const int back = 2131820631;
            
            // aapt resource value: 2131820632
            public const int biometric_text_button = 2131820632;
            
            // aapt resource value: 2131820633
            public const int biometric_text_option = 2131820633;
            
            // aapt resource value: 2131820634
            public const int biometric_toolbar_title = 2131820634;
            
            // aapt resource value: 2131820635
            public const int blackout_form_001 = 2131820635;
            
            // aapt resource value: 2131820636
            public const int blackout_form_002 = 2131820636;
            
            // aapt resource value: 2131820637
            public const int blackout_form_003 = 2131820637;
            
            // aapt resource value: 2131820638
            public const int blackout_form_004 = 2131820638;
            
            // aapt resource value: 2131820639
            public const int blackout_form_005 = 2131820639;
            
            // aapt resource value: 2131820640
            public const int blackout_form_go_to_start = 2131820640;
            
            // aapt resource value: 2131820641
            public const int blackout_form_top_text = 2131820641;
            
            // aapt resource value: 2131820642
            public const int blackout_form_top_text_report = 2131820642;
            
            // aapt resource value: 2131820643
            public const int blackout_response_date_hint = 2131820643;
            
            // aapt resource value: 2131820644
            public const int blackout_response_number_case_hint = 2131820644;
            
            // aapt resource value: 2131820645
            public const int blackout_schedule_end = 2131820645;
            
            // aapt resource value: 2131820646
            public const int blackout_schedule_find_address = 2131820646;
            
            // aapt resource value: 2131820647
            public const int blackout_schedule_find_address_in_the_map = 2131820647;
            
            // aapt resource value: 2131820648
            public const int blackout_schedule_schedule_title = 2131820648;
            
            // aapt resource value: 2131820649
            public const int blackout_schedule_start = 2131820649;
            
            // aapt resource value: 2131820650
            public const int blackout_schedule_toolbar_text = 2131820650;
            
            // aapt resource value: 2131820651
            public const int blackout_top_text = 2131820651;
            
            // aapt resource value: 2131820652
            public const int blakout_details = 2131820652;
            
            // aapt resource value: 2131820653
            public const int blakout_location = 2131820653;
            
            // aapt resource value: 2131820654
            public const int blakout_location_hint = 2131820654;
            
            // aapt resource value: 2131820655
            public const int blakout_reason_one = 2131820655;
            
            // aapt resource value: 2131820656
            public const int blakout_reason_two = 2131820656;
            
            // aapt resource value: 2131820657
            public const int blakout_reason_type_hint = 2131820657;
            
            // aapt resource value: 2131820658
            public const int blakout_spinner_hint = 2131820658;
            
            // aapt resource value: 2131820659
            public const int blakout_subreason_one = 2131820659;
            
            // aapt resource value: 2131820660
            public const int blakout_subreason_three = 2131820660;
            
            // aapt resource value: 2131820661
            public const int blakout_subreason_two = 2131820661;
            
            // aapt resource value: 2131820662
            public const int bottom_sheet_behavior = 2131820662;
            
            // aapt resource value: 2131820663
            public const int branches_and_payment_category = 2131820663;
            
            // aapt resource value: 2131820664
            public const int branches_and_payment_centers = 2131820664;
            
            // aapt resource value: 2131820665
            public const int branches_and_payment_city = 2131820665;
            
            // aapt resource value: 2131820666
            public const int branches_and_payment_detail = 2131820666;
            
            // aapt resource value: 2131820667
            public const int branches_and_payment_go = 2131820667;
            
            // aapt resource value: 2131820668
            public const int branches_and_payment_hours_attention = 2131820668;
            
            // aapt resource value: 2131820669
            public const int branches_and_payment_search = 2131820669;
            
            // aapt resource value: 2131820670
            public const int branches_and_payment_services = 2131820670;
            
            // aapt resource value: 2131820671
            public const int businessregister_app_bar_title = 2131820671;
            
            // aapt resource value: 2131820672
            public const int businessresgister_dni_input = 2131820672;
            
            // aapt resource value: 2131820673
            public const int businessresgister_first_name_input = 2131820673;
            
            // aapt resource value: 2131820674
            public const int businessresgister_last_name_input = 2131820674;
            
            // aapt resource value: 2131820675
            public const int businessresgister_second_surname_input = 2131820675;
            
            // aapt resource value: 2131820676
            public const int businessresgister_subtitle_text = 2131820676;
            
            // aapt resource value: 2131820677
            public const int businessresgister_title_text = 2131820677;
            
            // aapt resource value: 2131820678
            public const int button_accept = 2131820678;
            
            // aapt resource value: 2131820679
            public const int button_agree = 2131820679;
            
            // aapt resource value: 2131820680
            public const int button_agreement = 2131820680;
            
            // aapt resource value: 2131820681
            public const int button_change = 2131820681;
            
            // aapt resource value: 2131820682
            public const int button_disagreement = 2131820682;
            
            // aapt resource value: 2131820683
            public const int button_five = 2131820683;
            
            // aapt resource value: 2131820684
            public const int button_four = 2131820684;
            
            // aapt resource value: 2131820685
            public const int button_six = 2131820685;
            
            // aapt resource value: 2131820686
            public const int button_tree = 2131820686;
            
            // aapt resource value: 2131820687
            public const int button_two = 2131820687;
            
            // aapt resource value: 2131820688
            public const int calendar_information = 2131820688;
            
            // aapt resource value: 2131820689
            public const int calendar_title = 2131820689;
            
            // aapt resource value: 2131820690
            public const int call_notification_answer_action = 2131820690;
            
            // aapt resource value: 2131820691
            public const int call_notification_answer_video_action = 2131820691;
            
            // aapt resource value: 2131820692
            public const int call_notification_decline_action = 2131820692;
            
            // aapt resource value: 2131820693
            public const int call_notification_hang_up_action = 2131820693;
            
            // aapt resource value: 2131820694
            public const int call_notification_incoming_text = 2131820694;
            
            // aapt resource value: 2131820695
            public const int call_notification_ongoing_text = 2131820695;
            
            // aapt resource value: 2131820696
            public const int call_notification_screening_text = 2131820696;
            
            // aapt resource value: 2131820697
            public const int capital_letter_bullet = 2131820697;
            
            // aapt resource value: 2131820706
            public const int cases_status = 2131820706;
            
            // aapt resource value: 2131820707
            public const int cases_status_filter = 2131820707;
            
            // aapt resource value: 2131820698
            public const int case_detail_admission_date = 2131820698;
            
            // aapt resource value: 2131820699
            public const int case_detail_canal = 2131820699;
            
            // aapt resource value: 2131820700
            public const int case_detail_case_number = 2131820700;
            
            // aapt resource value: 2131820701
            public const int case_detail_client_number = 2131820701;
            
            // aapt resource value: 2131820702
            public const int case_detail_description = 2131820702;
            
            // aapt resource value: 2131820703
            public const int case_detail_reason = 2131820703;
            
            // aapt resource value: 2131820704
            public const int case_detail_reference = 2131820704;
            
            // aapt resource value: 2131820705
            public const int case_detail_status = 2131820705;
            
            // aapt resource value: 2131820708
            public const int central_risk = 2131820708;
            
            // aapt resource value: 2131820709
            public const int central_risk_text = 2131820709;
            
            // aapt resource value: 2131820710
            public const int central_risk_title = 2131820710;
            
            // aapt resource value: 2131820711
            public const int change = 2131820711;
            
            // aapt resource value: 2131820712
            public const int change_password = 2131820712;
            
            // aapt resource value: 2131820713
            public const int change_password_header = 2131820713;
            
            // aapt resource value: 2131820714
            public const int change_password_hint_text_1 = 2131820714;
            
            // aapt resource value: 2131820715
            public const int change_password_hint_text_2 = 2131820715;
            
            // aapt resource value: 2131820716
            public const int change_password_hint_text_3 = 2131820716;
            
            // aapt resource value: 2131820717
            public const int change_password_popup_button = 2131820717;
            
            // aapt resource value: 2131820718
            public const int change_password_popup_messages = 2131820718;
            
            // aapt resource value: 2131820719
            public const int change_password_popup_title = 2131820719;
            
            // aapt resource value: 2131820720
            public const int change_password_required_text_1 = 2131820720;
            
            // aapt resource value: 2131820721
            public const int change_password_required_text_2 = 2131820721;
            
            // aapt resource value: 2131820722
            public const int change_password_rule1 = 2131820722;
            
            // aapt resource value: 2131820723
            public const int change_password_rule2 = 2131820723;
            
            // aapt resource value: 2131820724
            public const int change_password_rule3 = 2131820724;
            
            // aapt resource value: 2131820725
            public const int change_password_rule4 = 2131820725;
            
            // aapt resource value: 2131820726
            public const int change_password_rule5 = 2131820726;
            
            // aapt resource value: 2131820730
            public const int change_username = 2131820730;
            
            // aapt resource value: 2131820727
            public const int change_user_popup_private_zone_title = 2131820727;
            
            // aapt resource value: 2131820728
            public const int change_user_popup_private_zone_title_button = 2131820728;
            
            // aapt resource value: 2131820729
            public const int change_user_popup_private_zone_title_messages = 2131820729;
            
            // aapt resource value: 2131820731
            public const int character_bullet = 2131820731;
            
            // aapt resource value: 2131820732
            public const int character_counter_content_description = 2131820732;
            
            // aapt resource value: 2131820733
            public const int character_counter_pattern = 2131820733;
            
            // aapt resource value: 2131820734
            public const int chat_to_attention_button = 2131820734;
            
            // aapt resource value: 2131820735
            public const int chat_to_attention_text = 2131820735;
            
            // aapt resource value: 2131820736
            public const int chat_to_attention_title = 2131820736;
            
            // aapt resource value: 2131820737
            public const int check_last_payments = 2131820737;
            
            // aapt resource value: 2131820738
            public const int com_google_firebase_crashlytics_mapping_file_id = 2131820738;
            
            // aapt resource value: 2131820739
            public const int common_google_play_services_enable_button = 2131820739;
            
            // aapt resource value: 2131820740
            public const int common_google_play_services_enable_text = 2131820740;
            
            // aapt resource value: 2131820741
            public const int common_google_play_services_enable_title = 2131820741;
            
            // aapt resource value: 2131820742
            public const int common_google_play_services_install_button = 2131820742;
            
            // aapt resource value: 2131820743
            public const int common_google_play_services_install_text = 2131820743;
            
            // aapt resource value: 2131820744
            public const int common_google_play_services_install_title = 2131820744;
            
            // aapt resource value: 2131820745
            public const int common_google_play_services_notification_channel_name = 2131820745;
            
            // aapt resource value: 2131820746
            public const int common_google_play_services_notification_ticker = 2131820746;
            
            // aapt resource value: 2131820747
            public const int common_google_play_services_unknown_issue = 2131820747;
            
            // aapt resource value: 2131820748
            public const int common_google_play_services_unsupported_text = 2131820748;
            
            // aapt resource value: 2131820749
            public const int common_google_play_services_update_button = 2131820749;
            
            // aapt resource value: 2131820750
            public const int common_google_play_services_update_text = 2131820750;
            
            // aapt resource value: 2131820751
            public const int common_google_play_services_update_title = 2131820751;
            
            // aapt resource value: 2131820752
            public const int common_google_play_services_updating_text = 2131820752;
            
            // aapt resource value: 2131820753
            public const int common_google_play_services_wear_update_text = 2131820753;
            
            // aapt resource value: 2131820754
            public const int common_open_on_phone = 2131820754;
            
            // aapt resource value: 2131820755
            public const int common_signin_button_text = 2131820755;
            
            // aapt resource value: 2131820756
            public const int common_signin_button_text_long = 2131820756;
            
            // aapt resource value: 2131820757
            public const int commune = 2131820757;
            
            // aapt resource value: 2131820758
            public const int completion_app_bar_title = 2131820758;
            
            // aapt resource value: 2131820759
            public const int completion_consent = 2131820759;
            
            // aapt resource value: 2131820760
            public const int completion_first_text = 2131820760;
            
            // aapt resource value: 2131820761
            public const int completion_secondary_text = 2131820761;
            
            // aapt resource value: 2131820762
            public const int conditions = 2131820762;
            
            // aapt resource value: 2131820763
            public const int confirm_device_credential_password = 2131820763;
            
            // aapt resource value: 2131820767
            public const int connection_error_button = 2131820767;
            
            // aapt resource value: 2131820768
            public const int connection_error_message = 2131820768;
            
            // aapt resource value: 2131820769
            public const int connection_error_title = 2131820769;
            
            // aapt resource value: 2131820764
            public const int connect_link = 2131820764;
            
            // aapt resource value: 2131820765
            public const int connect_text = 2131820765;
            
            // aapt resource value: 2131820766
            public const int connect_title = 2131820766;
            
            // aapt resource value: 2131820770
            public const int consumption = 2131820770;
            
            // aapt resource value: 2131820771
            public const int consumption_cardview_bargraphic_text_1 = 2131820771;
            
            // aapt resource value: 2131820772
            public const int consumption_cardview_bargraphic_text_2 = 2131820772;
            
            // aapt resource value: 2131820773
            public const int consumption_cardview_details_text = 2131820773;
            
            // aapt resource value: 2131820774
            public const int consumption_cardview_title_text = 2131820774;
            
            // aapt resource value: 2131820775
            public const int consumption_cardview_view_more_text = 2131820775;
            
            // aapt resource value: 2131820776
            public const int consumption_of_energy = 2131820776;
            
            // aapt resource value: 2131820777
            public const int contact_coment = 2131820777;
            
            // aapt resource value: 2131820778
            public const int contact_form_001 = 2131820778;
            
            // aapt resource value: 2131820779
            public const int contact_form_reason_003 = 2131820779;
            
            // aapt resource value: 2131820780
            public const int contact_form_reason_004 = 2131820780;
            
            // aapt resource value: 2131820781
            public const int contact_form_reason_006 = 2131820781;
            
            // aapt resource value: 2131820782
            public const int contact_form_reason_008 = 2131820782;
            
            // aapt resource value: 2131820783
            public const int contact_form_reason_009 = 2131820783;
            
            // aapt resource value: 2131820784
            public const int contact_form_reason_015 = 2131820784;
            
            // aapt resource value: 2131820785
            public const int contact_form_reason_016 = 2131820785;
            
            // aapt resource value: 2131820786
            public const int contact_form_reason_020 = 2131820786;
            
            // aapt resource value: 2131820787
            public const int contact_form_reason_021 = 2131820787;
            
            // aapt resource value: 2131820788
            public const int contact_form_reason_022 = 2131820788;
            
            // aapt resource value: 2131820789
            public const int contact_form_reason_025 = 2131820789;
            
            // aapt resource value: 2131820790
            public const int contact_form_reason_026 = 2131820790;
            
            // aapt resource value: 2131820791
            public const int contact_form_reason_041 = 2131820791;
            
            // aapt resource value: 2131820792
            public const int contact_form_reason_237 = 2131820792;
            
            // aapt resource value: 2131820793
            public const int contact_form_submot_001 = 2131820793;
            
            // aapt resource value: 2131820794
            public const int contact_form_submot_007 = 2131820794;
            
            // aapt resource value: 2131820795
            public const int contact_form_submot_014 = 2131820795;
            
            // aapt resource value: 2131820796
            public const int contact_form_submot_015 = 2131820796;
            
            // aapt resource value: 2131820797
            public const int contact_form_submot_016 = 2131820797;
            
            // aapt resource value: 2131820798
            public const int contact_form_submot_025 = 2131820798;
            
            // aapt resource value: 2131820799
            public const int contact_form_submot_039 = 2131820799;
            
            // aapt resource value: 2131820800
            public const int contact_form_submot_077 = 2131820800;
            
            // aapt resource value: 2131820801
            public const int contact_form_submot_080 = 2131820801;
            
            // aapt resource value: 2131820802
            public const int contact_form_submot_082 = 2131820802;
            
            // aapt resource value: 2131820803
            public const int contact_form_submot_098 = 2131820803;
            
            // aapt resource value: 2131820804
            public const int contact_form_submot_137 = 2131820804;
            
            // aapt resource value: 2131820805
            public const int contact_form_submot_147 = 2131820805;
            
            // aapt resource value: 2131820806
            public const int contact_form_submot_157 = 2131820806;
            
            // aapt resource value: 2131820807
            public const int contact_form_submot_160 = 2131820807;
            
            // aapt resource value: 2131820808
            public const int contact_form_submot_165 = 2131820808;
            
            // aapt resource value: 2131820809
            public const int contact_form_submot_168 = 2131820809;
            
            // aapt resource value: 2131820810
            public const int contact_form_submot_233 = 2131820810;
            
            // aapt resource value: 2131820811
            public const int contact_form_submot_400 = 2131820811;
            
            // aapt resource value: 2131820812
            public const int contact_form_submot_513 = 2131820812;
            
            // aapt resource value: 2131820813
            public const int continuar = 2131820813;
            
            // aapt resource value: 2131820814
            public const int credit_agreed = 2131820814;
            
            // aapt resource value: 2131820815
            public const int credit_card_info_available = 2131820815;
            
            // aapt resource value: 2131820816
            public const int credit_card_info_quota = 2131820816;
            
            // aapt resource value: 2131820817
            public const int credit_card_info_subtitle = 2131820817;
            
            // aapt resource value: 2131820818
            public const int credit_card_info_used = 2131820818;
            
            // aapt resource value: 2131820819
            public const int credit_card_space_no_info = 2131820819;
            
            // aapt resource value: 2131820820
            public const int credit_card_space_no_info_subtitle = 2131820820;
            
            // aapt resource value: 2131820821
            public const int credit_card_space_subtitle_view = 2131820821;
            
            // aapt resource value: 2131820822
            public const int credit_card_space_title_view = 2131820822;
            
            // aapt resource value: 2131820823
            public const int current_password = 2131820823;
            
            // aapt resource value: 2131820824
            public const int current_year = 2131820824;
            
            // aapt resource value: 2131820825
            public const int date = 2131820825;
            
            // aapt resource value: 2131820826
            public const int debt_different = 2131820826;
            
            // aapt resource value: 2131820827
            public const int default_address_supply = 2131820827;
            
            // aapt resource value: 2131820828
            public const int default_client_number_supply = 2131820828;
            
            // aapt resource value: 2131820829
            public const int default_error_button = 2131820829;
            
            // aapt resource value: 2131820830
            public const int default_error_message = 2131820830;
            
            // aapt resource value: 2131820831
            public const int default_error_msg = 2131820831;
            
            // aapt resource value: 2131820832
            public const int default_error_title = 2131820832;
            
            // aapt resource value: 2131820833
            public const int default_exit_button = 2131820833;
            
            // aapt resource value: 2131820834
            public const int default_exit_title = 2131820834;
            
            // aapt resource value: 2131820835
            public const int default_image_description = 2131820835;
            
            // aapt resource value: 2131820836
            public const int default_web_client_id = 2131820836;
            
            // aapt resource value: 2131820837
            public const int delivery_day = 2131820837;
            
            // aapt resource value: 2131820838
            public const int dialog_agree = 2131820838;
            
            // aapt resource value: 2131820839
            public const int dialog_agreement_firts_text = 2131820839;
            
            // aapt resource value: 2131820840
            public const int dialog_agreement_second_text = 2131820840;
            
            // aapt resource value: 2131820841
            public const int dialog_agreement_third_text = 2131820841;
            
            // aapt resource value: 2131820842
            public const int dialog_cancel = 2131820842;
            
            // aapt resource value: 2131820843
            public const int dialog_change_pass = 2131820843;
            
            // aapt resource value: 2131820844
            public const int dialog_clic_login = 2131820844;
            
            // aapt resource value: 2131820845
            public const int dialog_close = 2131820845;
            
            // aapt resource value: 2131820846
            public const int dialog_close_session_text = 2131820846;
            
            // aapt resource value: 2131820847
            public const int dialog_delete = 2131820847;
            
            // aapt resource value: 2131820848
            public const int dialog_delete_supply_text = 2131820848;
            
            // aapt resource value: 2131820849
            public const int dialog_existing_supply_text = 2131820849;
            
            // aapt resource value: 2131820850
            public const int dialog_registered_user_message = 2131820850;
            
            // aapt resource value: 2131820851
            public const int dialog_successful_registration = 2131820851;
            
            // aapt resource value: 2131820852
            public const int dialog_user_is_already_registered = 2131820852;
            
            // aapt resource value: 2131820855
            public const int documentaddedsuccess = 2131820855;
            
            // aapt resource value: 2131820853
            public const int document_number = 2131820853;
            
            // aapt resource value: 2131820854
            public const int document_type = 2131820854;
            
            // aapt resource value: 2131820856
            public const int download_payment_agreement = 2131820856;
            
            // aapt resource value: 2131820857
            public const int due_date = 2131820857;
            
            // aapt resource value: 2131820860
            public const int edit_personal_data = 2131820860;
            
            // aapt resource value: 2131820864
            public const int edit_personal_data_cell_error = 2131820864;
            
            // aapt resource value: 2131820861
            public const int edit_personal_data_cel_helper = 2131820861;
            
            // aapt resource value: 2131820862
            public const int edit_personal_data_cel_hint = 2131820862;
            
            // aapt resource value: 2131820863
            public const int edit_personal_data_cel_regex_error = 2131820863;
            
            // aapt resource value: 2131820865
            public const int edit_personal_data_email_hint = 2131820865;
            
            // aapt resource value: 2131820866
            public const int edit_personal_data_email_regex_error = 2131820866;
            
            // aapt resource value: 2131820867
            public const int edit_personal_data_housephone_helper = 2131820867;
            
            // aapt resource value: 2131820868
            public const int edit_personal_data_housephone_hint = 2131820868;
            
            // aapt resource value: 2131820869
            public const int edit_personal_data_lastname_hint = 2131820869;
            
            // aapt resource value: 2131820870
            public const int edit_personal_data_phone_error = 2131820870;
            
            // aapt resource value: 2131820871
            public const int edit_personal_data_phone_regex_error = 2131820871;
            
            // aapt resource value: 2131820872
            public const int edit_personal_data_save_button = 2131820872;
            
            // aapt resource value: 2131820873
            public const int edit_personal_data_second_lastname_hint = 2131820873;
            
            // aapt resource value: 2131820874
            public const int edit_personal_data_toolbar_title = 2131820874;
            
            // aapt resource value: 2131820858
            public const int edit_persona_data_subtitle = 2131820858;
            
            // aapt resource value: 2131820859
            public const int edit_persona_data_title = 2131820859;
            
            // aapt resource value: 2131820875
            public const int electronic_notif_request_comment_1 = 2131820875;
            
            // aapt resource value: 2131820876
            public const int electronic_notif_request_comment_2 = 2131820876;
            
            // aapt resource value: 2131820877
            public const int email = 2131820877;
            
            // aapt resource value: 2131820878
            public const int emergency_supplylist_top_text = 2131820878;
            
            // aapt resource value: 2131820879
            public const int emergency_toolbar_text = 2131820879;
            
            // aapt resource value: 2131820880
            public const int empty_search_description = 2131820880;
            
            // aapt resource value: 2131820881
            public const int empty_search_description_alt = 2131820881;
            
            // aapt resource value: 2131820882
            public const int empty_search_title = 2131820882;
            
            // aapt resource value: 2131820883
            public const int energy_debt_balance = 2131820883;
            
            // aapt resource value: 2131820884
            public const int energy_debt_balance_body_one = 2131820884;
            
            // aapt resource value: 2131820885
            public const int energy_debt_balance_body_two = 2131820885;
            
            // aapt resource value: 2131820886
            public const int energy_debt_balance_title = 2131820886;
            
            // aapt resource value: 2131820887
            public const int enter_reading = 2131820887;
            
            // aapt resource value: 2131820888
            public const int error_document_number = 2131820888;
            
            // aapt resource value: 2131820889
            public const int error_general_app = 2131820889;
            
            // aapt resource value: 2131820892
            public const int error_invalid_data = 2131820892;
            
            // aapt resource value: 2131820890
            public const int error_in_the_process = 2131820890;
            
            // aapt resource value: 2131820891
            public const int error_in_the_process_body = 2131820891;
            
            // aapt resource value: 2131820893
            public const int error_network = 2131820893;
            
            // aapt resource value: 2131820894
            public const int error_previous_payments = 2131820894;
            
            // aapt resource value: 2131820895
            public const int error_system = 2131820895;
            
            // aapt resource value: 2131820896
            public const int error_unavailable_function = 2131820896;
            
            // aapt resource value: 2131820897
            public const int error_uncontrolled = 2131820897;
            
            // aapt resource value: 2131820898
            public const int exception_manager_action = 2131820898;
            
            // aapt resource value: 2131820899
            public const int exception_manager_description = 2131820899;
            
            // aapt resource value: 2131820900
            public const int exception_manager_subtitle = 2131820900;
            
            // aapt resource value: 2131820901
            public const int exception_manager_title = 2131820901;
            
            // aapt resource value: 2131820902
            public const int fab_transformation_scrim_behavior = 2131820902;
            
            // aapt resource value: 2131820903
            public const int fab_transformation_sheet_behavior = 2131820903;
            
            // aapt resource value: 2131820905
            public const int failure_at_home_case_number = 2131820905;
            
            // aapt resource value: 2131820906
            public const int failure_at_home_info_text = 2131820906;
            
            // aapt resource value: 2131820907
            public const int failure_at_home_info_ticket = 2131820907;
            
            // aapt resource value: 2131820908
            public const int failure_at_home_info_title = 2131820908;
            
            // aapt resource value: 2131820909
            public const int failure_at_home_lbl_1 = 2131820909;
            
            // aapt resource value: 2131820910
            public const int failure_at_home_lbl_2 = 2131820910;
            
            // aapt resource value: 2131820911
            public const int failure_at_home_lbl_3 = 2131820911;
            
            // aapt resource value: 2131820912
            public const int failure_at_home_lbl_4 = 2131820912;
            
            // aapt resource value: 2131820913
            public const int failure_at_home_lbl_detail = 2131820913;
            
            // aapt resource value: 2131820914
            public const int failure_at_home_msm_button_found = 2131820914;
            
            // aapt resource value: 2131820915
            public const int failure_at_home_msm_button_found_public = 2131820915;
            
            // aapt resource value: 2131820916
            public const int failure_at_home_msm_found = 2131820916;
            
            // aapt resource value: 2131820917
            public const int failure_at_home_msm_found_public = 2131820917;
            
            // aapt resource value: 2131820904
            public const int fail_at_home = 2131820904;
            
            // aapt resource value: 2131820918
            public const int father_lastname = 2131820918;
            
            // aapt resource value: 2131820919
            public const int fcm_fallback_notification_channel_label = 2131820919;
            
            // aapt resource value: 2131820920
            public const int fifth_term = 2131820920;
            
            // aapt resource value: 2131820921
            public const int fingerprint_dialog_touch_sensor = 2131820921;
            
            // aapt resource value: 2131820922
            public const int fingerprint_error_hw_not_available = 2131820922;
            
            // aapt resource value: 2131820923
            public const int fingerprint_error_hw_not_present = 2131820923;
            
            // aapt resource value: 2131820924
            public const int fingerprint_error_lockout = 2131820924;
            
            // aapt resource value: 2131820925
            public const int fingerprint_error_no_fingerprints = 2131820925;
            
            // aapt resource value: 2131820926
            public const int fingerprint_error_user_canceled = 2131820926;
            
            // aapt resource value: 2131820927
            public const int fingerprint_not_recognized = 2131820927;
            
            // aapt resource value: 2131820928
            public const int finish = 2131820928;
            
            // aapt resource value: 2131820929
            public const int firebase_database_url = 2131820929;
            
            // aapt resource value: 2131820930
            public const int first_column = 2131820930;
            
            // aapt resource value: 2131820931
            public const int firts_term = 2131820931;
            
            // aapt resource value: 2131820932
            public const int forgetpassword = 2131820932;
            
            // aapt resource value: 2131820933
            public const int forgetuser = 2131820933;
            
            // aapt resource value: 2131820934
            public const int fourth_column = 2131820934;
            
            // aapt resource value: 2131820935
            public const int fourth_term = 2131820935;
            
            // aapt resource value: 2131820936
            public const int fragment_chat_to_atention = 2131820936;
            
            // aapt resource value: 2131820937
            public const int fragment_contact_branches_payment = 2131820937;
            
            // aapt resource value: 2131820938
            public const int fragment_contact_evvanix = 2131820938;
            
            // aapt resource value: 2131820939
            public const int fragment_contact_other_pay = 2131820939;
            
            // aapt resource value: 2131820940
            public const int fragment_emergency_blackout_schedule = 2131820940;
            
            // aapt resource value: 2131820941
            public const int fragment_emergency_report = 2131820941;
            
            // aapt resource value: 2131820942
            public const int fragment_emergency_street_lighting_poles = 2131820942;
            
            // aapt resource value: 2131820943
            public const int fragment_payment_toolbar_text = 2131820943;
            
            // aapt resource value: 2131820944
            public const int fragment_schedule_appointments = 2131820944;
            
            // aapt resource value: 2131820945
            public const int gcm_defaultSenderId = 2131820945;
            
            // aapt resource value: 2131820946
            public const int general_cancel = 2131820946;
            
            // aapt resource value: 2131820947
            public const int general_confirm = 2131820947;
            
            // aapt resource value: 2131820948
            public const int general_finish = 2131820948;
            
            // aapt resource value: 2131820949
            public const int general_go_to_payment = 2131820949;
            
            // aapt resource value: 2131820950
            public const int general_go_to_resume = 2131820950;
            
            // aapt resource value: 2131820951
            public const int general_label_number = 2131820951;
            
            // aapt resource value: 2131820952
            public const int general_next = 2131820952;
            
            // aapt resource value: 2131820953
            public const int general_report = 2131820953;
            
            // aapt resource value: 2131820954
            public const int general_required_fields = 2131820954;
            
            // aapt resource value: 2131820955
            public const int general_search = 2131820955;
            
            // aapt resource value: 2131820956
            public const int generic_currency = 2131820956;
            
            // aapt resource value: 2131820957
            public const int generic_error_no_device_credential = 2131820957;
            
            // aapt resource value: 2131820958
            public const int generic_error_no_keyguard = 2131820958;
            
            // aapt resource value: 2131820959
            public const int generic_error_user_canceled = 2131820959;
            
            // aapt resource value: 2131820961
            public const int google_api_key = 2131820961;
            
            // aapt resource value: 2131820962
            public const int google_app_id = 2131820962;
            
            // aapt resource value: 2131820963
            public const int google_crash_reporting_api_key = 2131820963;
            
            // aapt resource value: 2131820964
            public const int google_maps_key = 2131820964;
            
            // aapt resource value: 2131820965
            public const int google_storage_bucket = 2131820965;
            
            // aapt resource value: 2131820960
            public const int go_to_resumen = 2131820960;
            
            // aapt resource value: 2131820966
            public const int graph_empty_value = 2131820966;
            
            // aapt resource value: 2131820967
            public const int hello = 2131820967;
            
            // aapt resource value: 2131820968
            public const int help_meter_reading_case = 2131820968;
            
            // aapt resource value: 2131820969
            public const int help_meter_reading_desc = 2131820969;
            
            // aapt resource value: 2131820970
            public const int help_meter_reading_send_first = 2131820970;
            
            // aapt resource value: 2131820971
            public const int help_meter_reading_send_second = 2131820971;
            
            // aapt resource value: 2131820972
            public const int help_meter_reading_send_third = 2131820972;
            
            // aapt resource value: 2131820973
            public const int help_meter_reading_step = 2131820973;
            
            // aapt resource value: 2131820974
            public const int help_meter_reading_subtitile = 2131820974;
            
            // aapt resource value: 2131820975
            public const int help_meter_reading_subtitle = 2131820975;
            
            // aapt resource value: 2131820976
            public const int help_meter_reading_title = 2131820976;
            
            // aapt resource value: 2131820977
            public const int help_title_metereading = 2131820977;
            
            // aapt resource value: 2131820978
            public const int hide_bottom_view_on_scroll_behavior = 2131820978;
            
            // aapt resource value: 2131820979
            public const int historical_comsumption = 2131820979;
            
            // aapt resource value: 2131820980
            public const int historical_consumptions = 2131820980;
            
            // aapt resource value: 2131820981
            public const int historical_consumptions_consumption_information = 2131820981;
            
            // aapt resource value: 2131820982
            public const int historical_consumptions_document_number = 2131820982;
            
            // aapt resource value: 2131820983
            public const int home = 2131820983;
            
            // aapt resource value: 2131820984
            public const int home_debts_card_about_my_account = 2131820984;
            
            // aapt resource value: 2131820985
            public const int home_debts_card_amount_example = 2131820985;
            
            // aapt resource value: 2131820986
            public const int home_debts_card_amount_inclusion = 2131820986;
            
            // aapt resource value: 2131820987
            public const int home_debts_card_amount_inclusion_text = 2131820987;
            
            // aapt resource value: 2131820988
            public const int home_debts_card_amount_period = 2131820988;
            
            // aapt resource value: 2131820989
            public const int home_debts_card_ask_for_agreements = 2131820989;
            
            // aapt resource value: 2131820990
            public const int home_debts_card_billing_period = 2131820990;
            
            // aapt resource value: 2131820991
            public const int home_debts_card_consumption = 2131820991;
            
            // aapt resource value: 2131820992
            public const int home_debts_card_consumption_example = 2131820992;
            
            // aapt resource value: 2131820993
            public const int home_debts_card_current_total_debt = 2131820993;
            
            // aapt resource value: 2131820994
            public const int home_debts_card_date = 2131820994;
            
            // aapt resource value: 2131820995
            public const int home_debts_card_due_date = 2131820995;
            
            // aapt resource value: 2131820996
            public const int home_debts_card_go_to_payment = 2131820996;
            
            // aapt resource value: 2131820997
            public const int home_debts_card_go_to_previous_payments = 2131820997;
            
            // aapt resource value: 2131820998
            public const int home_debts_card_no_debts = 2131820998;
            
            // aapt resource value: 2131820999
            public const int home_debts_card_no_debts_in = 2131820999;
            
            // aapt resource value: 2131821000
            public const int home_debts_card_no_debts_supply = 2131821000;
            
            // aapt resource value: 2131821001
            public const int home_debts_card_open_invoice = 2131821001;
            
            // aapt resource value: 2131821002
            public const int home_debts_card_outstanding_balance = 2131821002;
            
            // aapt resource value: 2131821003
            public const int home_debts_card_problem_to_load_info = 2131821003;
            
            // aapt resource value: 2131821004
            public const int home_debts_card_reading_date = 2131821004;
            
            // aapt resource value: 2131821005
            public const int home_debts_card_see_invoice = 2131821005;
            
            // aapt resource value: 2131821006
            public const int infologintext = 2131821006;
            
            // aapt resource value: 2131821007
            public const int infopayment_cardview_title_text = 2131821007;
            
            // aapt resource value: 2131821008
            public const int infopayticket_cardview_title_text = 2131821008;
            
            // aapt resource value: 2131821009
            public const int information_cant_be_loaded = 2131821009;
            
            // aapt resource value: 2131821010
            public const int initial_fee = 2131821010;
            
            // aapt resource value: 2131821011
            public const int input_attach_metereading_year = 2131821011;
            
            // aapt resource value: 2131821012
            public const int input_metereading = 2131821012;
            
            // aapt resource value: 2131821013
            public const int input_metereading_day = 2131821013;
            
            // aapt resource value: 2131821014
            public const int input_metereading_error_one = 2131821014;
            
            // aapt resource value: 2131821015
            public const int input_metereading_error_three = 2131821015;
            
            // aapt resource value: 2131821016
            public const int input_metereading_error_two = 2131821016;
            
            // aapt resource value: 2131821017
            public const int input_metereading_month = 2131821017;
            
            // aapt resource value: 2131821018
            public const int input_metereading_year = 2131821018;
            
            // aapt resource value: 2131821019
            public const int interest_agreement = 2131821019;
            
            // aapt resource value: 2131821022
            public const int invoices_title = 2131821022;
            
            // aapt resource value: 2131821020
            public const int invoice_not_found = 2131821020;
            
            // aapt resource value: 2131821021
            public const int invoice_suscribe_text = 2131821021;
            
            // aapt resource value: 2131821023
            public const int lastname = 2131821023;
            
            // aapt resource value: 2131821024
            public const int login = 2131821024;
            
            // aapt resource value: 2131821025
            public const int login_body_password_recovery = 2131821025;
            
            // aapt resource value: 2131821026
            public const int login_body_text_1 = 2131821026;
            
            // aapt resource value: 2131821027
            public const int login_body_text_2 = 2131821027;
            
            // aapt resource value: 2131821028
            public const int login_btn_text = 2131821028;
            
            // aapt resource value: 2131821029
            public const int login_document_type_cc = 2131821029;
            
            // aapt resource value: 2131821030
            public const int login_document_type_ce = 2131821030;
            
            // aapt resource value: 2131821031
            public const int login_document_type_nit = 2131821031;
            
            // aapt resource value: 2131821032
            public const int login_document_type_nuip = 2131821032;
            
            // aapt resource value: 2131821033
            public const int login_password = 2131821033;
            
            // aapt resource value: 2131821034
            public const int lower_case_bullet = 2131821034;
            
            // aapt resource value: 2131821035
            public const int make_a_turn_button = 2131821035;
            
            // aapt resource value: 2131821036
            public const int make_a_turn_cost = 2131821036;
            
            // aapt resource value: 2131821037
            public const int make_a_turn_firts_text = 2131821037;
            
            // aapt resource value: 2131821038
            public const int make_a_turn_link = 2131821038;
            
            // aapt resource value: 2131821039
            public const int make_a_turn_title = 2131821039;
            
            // aapt resource value: 2131821040
            public const int manage_social_text = 2131821040;
            
            // aapt resource value: 2131821041
            public const int menu_camera = 2131821041;
            
            // aapt resource value: 2131821042
            public const int menu_consumption = 2131821042;
            
            // aapt resource value: 2131821043
            public const int menu_contact = 2131821043;
            
            // aapt resource value: 2131821044
            public const int menu_emergency = 2131821044;
            
            // aapt resource value: 2131821045
            public const int menu_gallery = 2131821045;
            
            // aapt resource value: 2131821046
            public const int menu_payment = 2131821046;
            
            // aapt resource value: 2131821047
            public const int menu_profile = 2131821047;
            
            // aapt resource value: 2131821048
            public const int merge_text = 2131821048;
            
            // aapt resource value: 2131821049
            public const int merge_text2 = 2131821049;
            
            // aapt resource value: 2131821050
            public const int merge_text3 = 2131821050;
            
            // aapt resource value: 2131821051
            public const int message_dialog_unregistered_user = 2131821051;
            
            // aapt resource value: 2131821089
            public const int metereading_carousel_subtitle = 2131821089;
            
            // aapt resource value: 2131821090
            public const int metereading_form_subtitle_one = 2131821090;
            
            // aapt resource value: 2131821091
            public const int metereading_form_subtitle_two = 2131821091;
            
            // aapt resource value: 2131821052
            public const int meter_reading = 2131821052;
            
            // aapt resource value: 2131821053
            public const int meter_reading_carousel_understood = 2131821053;
            
            // aapt resource value: 2131821054
            public const int meter_reading_dialog_help_one_a = 2131821054;
            
            // aapt resource value: 2131821055
            public const int meter_reading_dialog_help_one_b = 2131821055;
            
            // aapt resource value: 2131821056
            public const int meter_reading_dialog_help_one_c = 2131821056;
            
            // aapt resource value: 2131821057
            public const int meter_reading_dialog_help_one_title = 2131821057;
            
            // aapt resource value: 2131821058
            public const int meter_reading_dialog_help_two_a = 2131821058;
            
            // aapt resource value: 2131821059
            public const int meter_reading_dialog_help_two_b = 2131821059;
            
            // aapt resource value: 2131821060
            public const int meter_reading_dialog_help_two_title = 2131821060;
            
            // aapt resource value: 2131821061
            public const int meter_reading_dialog_not_confirm = 2131821061;
            
            // aapt resource value: 2131821062
            public const int meter_reading_dialog_reading_type_ia = 2131821062;
            
            // aapt resource value: 2131821063
            public const int meter_reading_dialog_reading_type_keyboard = 2131821063;
            
            // aapt resource value: 2131821064
            public const int meter_reading_dialog_selection_blurry = 2131821064;
            
            // aapt resource value: 2131821065
            public const int meter_reading_dialog_selection_from_keyboard = 2131821065;
            
            // aapt resource value: 2131821066
            public const int meter_reading_dialog_selection_manual_subtitle = 2131821066;
            
            // aapt resource value: 2131821067
            public const int meter_reading_dialog_selection_manual_title = 2131821067;
            
            // aapt resource value: 2131821068
            public const int meter_reading_dialog_selection_rate = 2131821068;
            
            // aapt resource value: 2131821069
            public const int meter_reading_dialog_selection_retry_again = 2131821069;
            
            // aapt resource value: 2131821070
            public const int meter_reading_dialog_selection_service_consumption = 2131821070;
            
            // aapt resource value: 2131821071
            public const int meter_reading_dialog_summary_sub_title_billing_out = 2131821071;
            
            // aapt resource value: 2131821072
            public const int meter_reading_dialog_summary_title_billing_inside = 2131821072;
            
            // aapt resource value: 2131821073
            public const int meter_reading_dialog_summary_title_billing_out = 2131821073;
            
            // aapt resource value: 2131821074
            public const int meter_reading_numer_step = 2131821074;
            
            // aapt resource value: 2131821075
            public const int meter_reading_out_rage_error_sub_title = 2131821075;
            
            // aapt resource value: 2131821076
            public const int meter_reading_out_rage_error_title = 2131821076;
            
            // aapt resource value: 2131821077
            public const int meter_reading_page_one_help = 2131821077;
            
            // aapt resource value: 2131821078
            public const int meter_reading_page_one_not_confirm = 2131821078;
            
            // aapt resource value: 2131821079
            public const int meter_reading_page_one_question_supply = 2131821079;
            
            // aapt resource value: 2131821080
            public const int meter_reading_page_one_sub_title = 2131821080;
            
            // aapt resource value: 2131821081
            public const int meter_reading_page_one_title = 2131821081;
            
            // aapt resource value: 2131821082
            public const int meter_reading_page_two_not_find_reading = 2131821082;
            
            // aapt resource value: 2131821083
            public const int meter_reading_page_two_send_reading = 2131821083;
            
            // aapt resource value: 2131821084
            public const int meter_reading_page_two_sub_title = 2131821084;
            
            // aapt resource value: 2131821085
            public const int meter_reading_page_two_sub_title_many = 2131821085;
            
            // aapt resource value: 2131821086
            public const int meter_reading_page_two_title = 2131821086;
            
            // aapt resource value: 2131821087
            public const int meter_reading_photo_take_photo = 2131821087;
            
            // aapt resource value: 2131821088
            public const int meter_reading_rate_value_text = 2131821088;
            
            // aapt resource value: 2131821092
            public const int money_sign = 2131821092;
            
            // aapt resource value: 2131821093
            public const int mother_lastname = 2131821093;
            
            // aapt resource value: 2131821094
            public const int mounthCalendar = 2131821094;
            
            // aapt resource value: 2131821095
            public const int mtrl_chip_close_icon_content_description = 2131821095;
            
            // aapt resource value: 2131821096
            public const int municipality = 2131821096;
            
            // aapt resource value: 2131821097
            public const int my_evvanix_close_session_text = 2131821097;
            
            // aapt resource value: 2131821098
            public const int my_evvanix_connect_text = 2131821098;
            
            // aapt resource value: 2131821099
            public const int my_evvanix_products_text = 2131821099;
            
            // aapt resource value: 2131821100
            public const int my_evvanix_see_creditCardSpace_text = 2131821100;
            
            // aapt resource value: 2131821101
            public const int my_evvanix_see_notifications_text = 2131821101;
            
            // aapt resource value: 2131821102
            public const int my_evvanix_suscribe_invoice = 2131821102;
            
            // aapt resource value: 2131821103
            public const int my_evvanix_toolbar_text = 2131821103;
            
            // aapt resource value: 2131821104
            public const int name = 2131821104;
            
            // aapt resource value: 2131821105
            public const int new_password = 2131821105;
            
            // aapt resource value: 2131821106
            public const int next = 2131821106;
            
            // aapt resource value: 2131821120
            public const int notifications_delete_error_text = 2131821120;
            
            // aapt resource value: 2131821121
            public const int notifications_delete_message_text = 2131821121;
            
            // aapt resource value: 2131821122
            public const int notifications_delete_toolbar_text = 2131821122;
            
            // aapt resource value: 2131821123
            public const int notifications_empty_notification_text = 2131821123;
            
            // aapt resource value: 2131821124
            public const int notifications_search = 2131821124;
            
            // aapt resource value: 2131821125
            public const int notifications_toolbar_text = 2131821125;
            
            // aapt resource value: 2131821118
            public const int notif_electronic_consent_text_1 = 2131821118;
            
            // aapt resource value: 2131821119
            public const int notif_electronic_consent_text_2 = 2131821119;
            
            // aapt resource value: 2131821109
            public const int not_available = 2131821109;
            
            // aapt resource value: 2131821110
            public const int not_connection_description = 2131821110;
            
            // aapt resource value: 2131821111
            public const int not_connection_retry_button = 2131821111;
            
            // aapt resource value: 2131821112
            public const int not_connection_title = 2131821112;
            
            // aapt resource value: 2131821113
            public const int not_gps_enable_button_text = 2131821113;
            
            // aapt resource value: 2131821114
            public const int not_gps_enable_text = 2131821114;
            
            // aapt resource value: 2131821115
            public const int not_supply_add_supply_button = 2131821115;
            
            // aapt resource value: 2131821116
            public const int not_supply_description_text = 2131821116;
            
            // aapt resource value: 2131821117
            public const int not_supply_title_text = 2131821117;
            
            // aapt resource value: 2131821107
            public const int no_cases_main_text = 2131821107;
            
            // aapt resource value: 2131821108
            public const int no_cases_second_text = 2131821108;
            
            // aapt resource value: 2131821126
            public const int number_bullet = 2131821126;
            
            // aapt resource value: 2131821127
            public const int number_client = 2131821127;
            
            // aapt resource value: 2131821128
            public const int number_client_description = 2131821128;
            
            // aapt resource value: 2131821129
            public const int number_client_number = 2131821129;
            
            // aapt resource value: 2131821130
            public const int number_client_payment = 2131821130;
            
            // aapt resource value: 2131821131
            public const int number_client_text = 2131821131;
            
            // aapt resource value: 2131821132
            public const int number_client_title = 2131821132;
            
            // aapt resource value: 2131821133
            public const int number_id = 2131821133;
            
            // aapt resource value: 2131821134
            public const int number_measurer_description = 2131821134;
            
            // aapt resource value: 2131821135
            public const int number_measurer_number = 2131821135;
            
            // aapt resource value: 2131821136
            public const int number_measurer_text = 2131821136;
            
            // aapt resource value: 2131821137
            public const int number_measurer_title = 2131821137;
            
            // aapt resource value: 2131821138
            public const int onboarding_start = 2131821138;
            
            // aapt resource value: 2131821139
            public const int one_year_ago = 2131821139;
            
            // aapt resource value: 2131821140
            public const int online_agreement = 2131821140;
            
            // aapt resource value: 2131821141
            public const int open_invoice_amount = 2131821141;
            
            // aapt resource value: 2131821142
            public const int open_invoice_cant_process_request = 2131821142;
            
            // aapt resource value: 2131821143
            public const int open_invoice_download_invoice = 2131821143;
            
            // aapt resource value: 2131821144
            public const int open_invoice_empty_data = 2131821144;
            
            // aapt resource value: 2131821145
            public const int open_invoice_empty_state = 2131821145;
            
            // aapt resource value: 2131821146
            public const int open_invoice_empty_title = 2131821146;
            
            // aapt resource value: 2131821147
            public const int open_invoice_old_debt_link = 2131821147;
            
            // aapt resource value: 2131821148
            public const int open_invoice_old_debt_masseges = 2131821148;
            
            // aapt resource value: 2131821149
            public const int open_invoice_old_debt_tittle = 2131821149;
            
            // aapt resource value: 2131821150
            public const int open_invoice_result = 2131821150;
            
            // aapt resource value: 2131821151
            public const int open_invoice_share_invoice = 2131821151;
            
            // aapt resource value: 2131821152
            public const int open_invoice_subtitle = 2131821152;
            
            // aapt resource value: 2131821153
            public const int open_invoice_successful_title = 2131821153;
            
            // aapt resource value: 2131821154
            public const int open_invoice_title = 2131821154;
            
            // aapt resource value: 2131821155
            public const int open_invoice_toolbar_title = 2131821155;
            
            // aapt resource value: 2131821156
            public const int open_invoice_try_later = 2131821156;
            
            // aapt resource value: 2131821157
            public const int open_invoice_web_email = 2131821157;
            
            // aapt resource value: 2131821158
            public const int open_invoice_web_sublabel = 2131821158;
            
            // aapt resource value: 2131821159
            public const int open_invoice_web_sublabel2 = 2131821159;
            
            // aapt resource value: 2131821160
            public const int open_invoice_web_url = 2131821160;
            
            // aapt resource value: 2131821161
            public const int open_invoide_back_to_resume = 2131821161;
            
            // aapt resource value: 2131821162
            public const int other_payment_methods = 2131821162;
            
            // aapt resource value: 2131821163
            public const int other_payment_methods_description_five = 2131821163;
            
            // aapt resource value: 2131821164
            public const int other_payment_methods_description_four = 2131821164;
            
            // aapt resource value: 2131821165
            public const int other_payment_methods_description_one = 2131821165;
            
            // aapt resource value: 2131821166
            public const int other_payment_methods_description_six = 2131821166;
            
            // aapt resource value: 2131821167
            public const int other_payment_methods_description_three = 2131821167;
            
            // aapt resource value: 2131821168
            public const int other_payment_methods_description_two = 2131821168;
            
            // aapt resource value: 2131821169
            public const int other_payment_methods_title_five = 2131821169;
            
            // aapt resource value: 2131821170
            public const int other_payment_methods_title_four = 2131821170;
            
            // aapt resource value: 2131821171
            public const int other_payment_methods_title_one = 2131821171;
            
            // aapt resource value: 2131821172
            public const int other_payment_methods_title_six = 2131821172;
            
            // aapt resource value: 2131821173
            public const int other_payment_methods_title_three = 2131821173;
            
            // aapt resource value: 2131821174
            public const int other_payment_methods_title_two = 2131821174;
            
            // aapt resource value: 2131821175
            public const int otp_text = 2131821175;
            
            // aapt resource value: 2131821176
            public const int outstanding_balance_body = 2131821176;
            
            // aapt resource value: 2131821177
            public const int outstanding_balance_title = 2131821177;
            
            // aapt resource value: 2131821178
            public const int overdue_bill_body = 2131821178;
            
            // aapt resource value: 2131821179
            public const int overdue_bill_title = 2131821179;
            
            // aapt resource value: 2131821180
            public const int param_incomplete = 2131821180;
            
            // aapt resource value: 2131821181
            public const int password = 2131821181;
            
            // aapt resource value: 2131821182
            public const int password_recovery = 2131821182;
            
            // aapt resource value: 2131821183
            public const int password_recovery_body_text_1 = 2131821183;
            
            // aapt resource value: 2131821184
            public const int password_recovery_create_new_password = 2131821184;
            
            // aapt resource value: 2131821185
            public const int password_recovery_enter_username_body_text_1 = 2131821185;
            
            // aapt resource value: 2131821186
            public const int password_recovery_enter_username_enter_email = 2131821186;
            
            // aapt resource value: 2131821187
            public const int password_recovery_header_email = 2131821187;
            
            // aapt resource value: 2131821188
            public const int password_recovery_header_phone = 2131821188;
            
            // aapt resource value: 2131821189
            public const int password_recovery_new_password = 2131821189;
            
            // aapt resource value: 2131821190
            public const int password_recovery_password_length_validation_text = 2131821190;
            
            // aapt resource value: 2131821191
            public const int password_recovery_password_lower_validation_text = 2131821191;
            
            // aapt resource value: 2131821192
            public const int password_recovery_password_number_validation_text = 2131821192;
            
            // aapt resource value: 2131821193
            public const int password_recovery_password_symbol_validation_text = 2131821193;
            
            // aapt resource value: 2131821194
            public const int password_recovery_password_upper_validation_text = 2131821194;
            
            // aapt resource value: 2131821195
            public const int password_recovery_repeat_new_password = 2131821195;
            
            // aapt resource value: 2131821196
            public const int password_recovery_resend_code = 2131821196;
            
            // aapt resource value: 2131821197
            public const int password_recovery_verification_code = 2131821197;
            
            // aapt resource value: 2131821198
            public const int password_toggle_content_description = 2131821198;
            
            // aapt resource value: 2131821199
            public const int password_validation_different_password = 2131821199;
            
            // aapt resource value: 2131821200
            public const int password_validation_lower_case = 2131821200;
            
            // aapt resource value: 2131821201
            public const int password_validation_min_length = 2131821201;
            
            // aapt resource value: 2131821202
            public const int password_validation_number = 2131821202;
            
            // aapt resource value: 2131821203
            public const int password_validation_special_char = 2131821203;
            
            // aapt resource value: 2131821204
            public const int password_validation_upper_case = 2131821204;
            
            // aapt resource value: 2131821205
            public const int password_validation_wrong_password = 2131821205;
            
            // aapt resource value: 2131821206
            public const int past_invoices = 2131821206;
            
            // aapt resource value: 2131821207
            public const int path_password_eye = 2131821207;
            
            // aapt resource value: 2131821208
            public const int path_password_eye_mask_strike_through = 2131821208;
            
            // aapt resource value: 2131821209
            public const int path_password_eye_mask_visible = 2131821209;
            
            // aapt resource value: 2131821210
            public const int path_password_strike_through = 2131821210;
            
            // aapt resource value: 2131821212
            public const int payment_date = 2131821212;
            
            // aapt resource value: 2131821213
            public const int payment_detail_title = 2131821213;
            
            // aapt resource value: 2131821214
            public const int payment_in_process_title_text = 2131821214;
            
            // aapt resource value: 2131821215
            public const int payment_in_progress_text = 2131821215;
            
            // aapt resource value: 2131821216
            public const int payment_method = 2131821216;
            
            // aapt resource value: 2131821217
            public const int payment_pay_document_text = 2131821217;
            
            // aapt resource value: 2131821218
            public const int payment_terms_agree_text = 2131821218;
            
            // aapt resource value: 2131821219
            public const int payment_terms_app_bar_title_text = 2131821219;
            
            // aapt resource value: 2131821220
            public const int payment_terms_description_text = 2131821220;
            
            // aapt resource value: 2131821221
            public const int payment_terms_title_text = 2131821221;
            
            // aapt resource value: 2131821222
            public const int payment_update_button_text = 2131821222;
            
            // aapt resource value: 2131821211
            public const int pay_fee_in_summary = 2131821211;
            
            // aapt resource value: 2131821223
            public const int phone = 2131821223;
            
            // aapt resource value: 2131821225
            public const int placeholder_year_1 = 2131821225;
            
            // aapt resource value: 2131821226
            public const int placeholder_year_2 = 2131821226;
            
            // aapt resource value: 2131821227
            public const int placeholder_year_3 = 2131821227;
            
            // aapt resource value: 2131821224
            public const int place_payment = 2131821224;
            
            // aapt resource value: 2131821228
            public const int primary_phone = 2131821228;
            
            // aapt resource value: 2131821229
            public const int private_payment_app_bar_text = 2131821229;
            
            // aapt resource value: 2131821230
            public const int private_payment_current_debt_text = 2131821230;
            
            // aapt resource value: 2131821231
            public const int private_payment_error_pay_description_text = 2131821231;
            
            // aapt resource value: 2131821232
            public const int private_payment_error_pay_text = 2131821232;
            
            // aapt resource value: 2131821233
            public const int private_payment_go_to_public_home = 2131821233;
            
            // aapt resource value: 2131821234
            public const int private_payment_go_to_summary_text = 2131821234;
            
            // aapt resource value: 2131821236
            public const int private_payment_items_selected = 2131821236;
            
            // aapt resource value: 2131821235
            public const int private_payment_item_selected = 2131821235;
            
            // aapt resource value: 2131821237
            public const int private_payment_list_text = 2131821237;
            
            // aapt resource value: 2131821238
            public const int private_payment_not_debts_description_text = 2131821238;
            
            // aapt resource value: 2131821239
            public const int private_payment_not_debts_text = 2131821239;
            
            // aapt resource value: 2131821240
            public const int private_payment_old_debt_text = 2131821240;
            
            // aapt resource value: 2131821241
            public const int private_payment_see_voutcher_text = 2131821241;
            
            // aapt resource value: 2131821242
            public const int private_payment_select_method_text = 2131821242;
            
            // aapt resource value: 2131821243
            public const int private_payment_select_method_title_text = 2131821243;
            
            // aapt resource value: 2131821244
            public const int private_payment_select_payment_method_text = 2131821244;
            
            // aapt resource value: 2131821245
            public const int private_payment_select_supply_to_pay_text = 2131821245;
            
            // aapt resource value: 2131821246
            public const int private_payment_select_your_debt_text = 2131821246;
            
            // aapt resource value: 2131821247
            public const int private_payment_select_your_document_to_pay_text = 2131821247;
            
            // aapt resource value: 2131821248
            public const int private_payment_success_pay_description_text = 2131821248;
            
            // aapt resource value: 2131821249
            public const int private_payment_success_pay_text = 2131821249;
            
            // aapt resource value: 2131821250
            public const int private_payment_supply_selectet_subtitle_text = 2131821250;
            
            // aapt resource value: 2131821251
            public const int private_payment_terms_title_text = 2131821251;
            
            // aapt resource value: 2131821252
            public const int private_payment_total_active_documents_to_pay_text = 2131821252;
            
            // aapt resource value: 2131821253
            public const int private_payment_total_amount_to_pay = 2131821253;
            
            // aapt resource value: 2131821254
            public const int private_payment_total_selected_documents_to_pay_text = 2131821254;
            
            // aapt resource value: 2131821255
            public const int private_payment_transaction_success_text = 2131821255;
            
            // aapt resource value: 2131821256
            public const int private_payment_transaction_text = 2131821256;
            
            // aapt resource value: 2131821257
            public const int products_and_services_make_a_turn = 2131821257;
            
            // aapt resource value: 2131821258
            public const int products_and_services_title = 2131821258;
            
            // aapt resource value: 2131821259
            public const int profile_adddocument = 2131821259;
            
            // aapt resource value: 2131821260
            public const int profile_btn_text = 2131821260;
            
            // aapt resource value: 2131821261
            public const int profile_descr_txt = 2131821261;
            
            // aapt resource value: 2131821262
            public const int profile_ej_phone = 2131821262;
            
            // aapt resource value: 2131821263
            public const int profile_ej_phone_2 = 2131821263;
            
            // aapt resource value: 2131821264
            public const int profile_field_required = 2131821264;
            
            // aapt resource value: 2131821265
            public const int profile_first_name = 2131821265;
            
            // aapt resource value: 2131821266
            public const int profile_last_name = 2131821266;
            
            // aapt resource value: 2131821267
            public const int profile_mail = 2131821267;
            
            // aapt resource value: 2131821268
            public const int profile_optional_phone = 2131821268;
            
            // aapt resource value: 2131821269
            public const int profile_phone = 2131821269;
            
            // aapt resource value: 2131821270
            public const int profile_second_last_name = 2131821270;
            
            // aapt resource value: 2131821271
            public const int profile_second_name = 2131821271;
            
            // aapt resource value: 2131821272
            public const int project_id = 2131821272;
            
            // aapt resource value: 2131821273
            public const int public_add_client_number_client = 2131821273;
            
            // aapt resource value: 2131821274
            public const int public_add_client_search_client = 2131821274;
            
            // aapt resource value: 2131821275
            public const int public_add_client_subtitle = 2131821275;
            
            // aapt resource value: 2131821276
            public const int public_add_client_title = 2131821276;
            
            // aapt resource value: 2131821277
            public const int public_emergency_confirm_button = 2131821277;
            
            // aapt resource value: 2131821278
            public const int public_emergency_empty_list_text = 2131821278;
            
            // aapt resource value: 2131821279
            public const int public_emergency_find_address = 2131821279;
            
            // aapt resource value: 2131821280
            public const int public_emergency_find_address_in_the_map = 2131821280;
            
            // aapt resource value: 2131821281
            public const int public_emergency_report_button = 2131821281;
            
            // aapt resource value: 2131821282
            public const int public_emergency_report_observation_hint = 2131821282;
            
            // aapt resource value: 2131821283
            public const int public_emergency_report_reason_spinner_hint = 2131821283;
            
            // aapt resource value: 2131821284
            public const int public_emergency_report_reference_example = 2131821284;
            
            // aapt resource value: 2131821285
            public const int public_emergency_report_reference_hint = 2131821285;
            
            // aapt resource value: 2131821286
            public const int public_emergency_report_title = 2131821286;
            
            // aapt resource value: 2131821287
            public const int public_emergency_search_address_button = 2131821287;
            
            // aapt resource value: 2131821288
            public const int public_emergency_sugestion_address = 2131821288;
            
            // aapt resource value: 2131821289
            public const int public_emergency_sumary_description_text = 2131821289;
            
            // aapt resource value: 2131821290
            public const int public_emergency_sumary_header_text = 2131821290;
            
            // aapt resource value: 2131821291
            public const int public_emergency_sumary_numberof_request_text = 2131821291;
            
            // aapt resource value: 2131821292
            public const int public_emergency_sumary_resume_button = 2131821292;
            
            // aapt resource value: 2131821293
            public const int public_emergency_toolbar_text = 2131821293;
            
            // aapt resource value: 2131821294
            public const int public_emergency_what_address = 2131821294;
            
            // aapt resource value: 2131821295
            public const int public_emergency_write_address = 2131821295;
            
            // aapt resource value: 2131821296
            public const int public_form_secondary_phone_hint = 2131821296;
            
            // aapt resource value: 2131821297
            public const int public_form_secondary_phone_number = 2131821297;
            
            // aapt resource value: 2131821298
            public const int public_form_subtitle_text = 2131821298;
            
            // aapt resource value: 2131821299
            public const int public_form_top_text = 2131821299;
            
            // aapt resource value: 2131821300
            public const int public_home_businessregister = 2131821300;
            
            // aapt resource value: 2131821301
            public const int public_home_information = 2131821301;
            
            // aapt resource value: 2131821302
            public const int public_home_payment = 2131821302;
            
            // aapt resource value: 2131821303
            public const int public_home_register = 2131821303;
            
            // aapt resource value: 2131821304
            public const int public_home_sign_up = 2131821304;
            
            // aapt resource value: 2131821305
            public const int public_home_welcome = 2131821305;
            
            // aapt resource value: 2131821306
            public const int public_payment_app_bar_text = 2131821306;
            
            // aapt resource value: 2131821307
            public const int public_payment_body_first_message = 2131821307;
            
            // aapt resource value: 2131821308
            public const int public_payment_go_to_summary_text = 2131821308;
            
            // aapt resource value: 2131821309
            public const int public_register_label_number = 2131821309;
            
            // aapt resource value: 2131821310
            public const int public_register_secondary_phone_hint = 2131821310;
            
            // aapt resource value: 2131821311
            public const int public_register_secondary_phone_number = 2131821311;
            
            // aapt resource value: 2131821312
            public const int public_register_top_text = 2131821312;
            
            // aapt resource value: 2131821313
            public const int public_resgister_subtitle_text = 2131821313;
            
            // aapt resource value: 2131821314
            public const int punctual_payment_date = 2131821314;
            
            // aapt resource value: 2131821316
            public const int quotas_number = 2131821316;
            
            // aapt resource value: 2131821315
            public const int quota_value = 2131821315;
            
            // aapt resource value: 2131821317
            public const int reading = 2131821317;
            
            // aapt resource value: 2131821318
            public const int reading_day = 2131821318;
            
            // aapt resource value: 2131821319
            public const int reason = 2131821319;
            
            // aapt resource value: 2131821347
            public const int recovery_password_document_number_instruction = 2131821347;
            
            // aapt resource value: 2131821348
            public const int recovery_password_document_number_title = 2131821348;
            
            // aapt resource value: 2131821349
            public const int recovery_password_next_button = 2131821349;
            
            // aapt resource value: 2131821350
            public const int recovery_password_no_cliente_register = 2131821350;
            
            // aapt resource value: 2131821351
            public const int recovery_password_toolbar_title = 2131821351;
            
            // aapt resource value: 2131821352
            public const int recovery_password_verification_code_title = 2131821352;
            
            // aapt resource value: 2131821353
            public const int recovery_password_verification_create_password = 2131821353;
            
            // aapt resource value: 2131821354
            public const int recovery_password_verification_next_button = 2131821354;
            
            // aapt resource value: 2131821355
            public const int recovery_password_verification_resend_code = 2131821355;
            
            // aapt resource value: 2131821356
            public const int recovery_password_verification_send_code_instruction = 2131821356;
            
            // aapt resource value: 2131821320
            public const int recover_username_cc_error_input = 2131821320;
            
            // aapt resource value: 2131821321
            public const int recover_username_cc_input = 2131821321;
            
            // aapt resource value: 2131821322
            public const int recover_username_ce_error_input = 2131821322;
            
            // aapt resource value: 2131821323
            public const int recover_username_ce_input = 2131821323;
            
            // aapt resource value: 2131821324
            public const int recover_username_dni_error_input = 2131821324;
            
            // aapt resource value: 2131821325
            public const int recover_username_dni_input = 2131821325;
            
            // aapt resource value: 2131821326
            public const int recover_username_dni_spinner = 2131821326;
            
            // aapt resource value: 2131821327
            public const int recover_username_header = 2131821327;
            
            // aapt resource value: 2131821328
            public const int recover_username_modify_username = 2131821328;
            
            // aapt resource value: 2131821329
            public const int recover_username_new_username_body_email = 2131821329;
            
            // aapt resource value: 2131821330
            public const int recover_username_new_username_body_phone = 2131821330;
            
            // aapt resource value: 2131821331
            public const int recover_username_new_username_code = 2131821331;
            
            // aapt resource value: 2131821332
            public const int recover_username_new_username_header_email = 2131821332;
            
            // aapt resource value: 2131821333
            public const int recover_username_new_username_header_phone = 2131821333;
            
            // aapt resource value: 2131821334
            public const int recover_username_new_username_hint_email = 2131821334;
            
            // aapt resource value: 2131821335
            public const int recover_username_new_username_hint_phone = 2131821335;
            
            // aapt resource value: 2131821336
            public const int recover_username_new_username_resend_code = 2131821336;
            
            // aapt resource value: 2131821337
            public const int recover_username_nit_error_input = 2131821337;
            
            // aapt resource value: 2131821338
            public const int recover_username_nit_input = 2131821338;
            
            // aapt resource value: 2131821339
            public const int recover_username_nuip_error_input = 2131821339;
            
            // aapt resource value: 2131821340
            public const int recover_username_nuip_input = 2131821340;
            
            // aapt resource value: 2131821341
            public const int recover_username_pas_error_input = 2131821341;
            
            // aapt resource value: 2131821342
            public const int recover_username_pas_input = 2131821342;
            
            // aapt resource value: 2131821343
            public const int recover_username_verify_header_email = 2131821343;
            
            // aapt resource value: 2131821344
            public const int recover_username_verify_header_phone = 2131821344;
            
            // aapt resource value: 2131821345
            public const int recover_username_verify_resend_code = 2131821345;
            
            // aapt resource value: 2131821346
            public const int recover_username_verify_verification_code = 2131821346;
            
            // aapt resource value: 2131821357
            public const int region = 2131821357;
            
            // aapt resource value: 2131821358
            public const int register = 2131821358;
            
            // aapt resource value: 2131821359
            public const int register_agree_text = 2131821359;
            
            // aapt resource value: 2131821360
            public const int register_agree_text2 = 2131821360;
            
            // aapt resource value: 2131821361
            public const int register_agree_text3 = 2131821361;
            
            // aapt resource value: 2131821362
            public const int register_agree_text4 = 2131821362;
            
            // aapt resource value: 2131821363
            public const int register_app_bar_title = 2131821363;
            
            // aapt resource value: 2131821364
            public const int register_cellphone_hint = 2131821364;
            
            // aapt resource value: 2131821365
            public const int register_cellphone_number = 2131821365;
            
            // aapt resource value: 2131821366
            public const int register_confirm_text = 2131821366;
            
            // aapt resource value: 2131821367
            public const int register_create_password_title = 2131821367;
            
            // aapt resource value: 2131821368
            public const int register_data_protection = 2131821368;
            
            // aapt resource value: 2131821369
            public const int register_data_protection_link = 2131821369;
            
            // aapt resource value: 2131821370
            public const int register_email = 2131821370;
            
            // aapt resource value: 2131821371
            public const int register_error_cc = 2131821371;
            
            // aapt resource value: 2131821372
            public const int register_error_ce = 2131821372;
            
            // aapt resource value: 2131821373
            public const int register_error_cellphone_number = 2131821373;
            
            // aapt resource value: 2131821374
            public const int register_error_cellphone_start_three = 2131821374;
            
            // aapt resource value: 2131821375
            public const int register_error_document_number_cc = 2131821375;
            
            // aapt resource value: 2131821376
            public const int register_error_document_number_ce = 2131821376;
            
            // aapt resource value: 2131821377
            public const int register_error_document_number_nit = 2131821377;
            
            // aapt resource value: 2131821378
            public const int register_error_document_number_nuip = 2131821378;
            
            // aapt resource value: 2131821379
            public const int register_error_email = 2131821379;
            
            // aapt resource value: 2131821380
            public const int register_error_first_name = 2131821380;
            
            // aapt resource value: 2131821381
            public const int register_error_fixed_phone = 2131821381;
            
            // aapt resource value: 2131821382
            public const int register_error_fixed_start_seven = 2131821382;
            
            // aapt resource value: 2131821383
            public const int register_error_nit = 2131821383;
            
            // aapt resource value: 2131821384
            public const int register_error_nuip = 2131821384;
            
            // aapt resource value: 2131821385
            public const int register_error_password_confirmation = 2131821385;
            
            // aapt resource value: 2131821386
            public const int register_error_password_length = 2131821386;
            
            // aapt resource value: 2131821387
            public const int register_error_password_lowercase = 2131821387;
            
            // aapt resource value: 2131821388
            public const int register_error_password_numeric = 2131821388;
            
            // aapt resource value: 2131821389
            public const int register_error_password_symbol = 2131821389;
            
            // aapt resource value: 2131821390
            public const int register_error_password_uppercase = 2131821390;
            
            // aapt resource value: 2131821391
            public const int register_error_surname = 2131821391;
            
            // aapt resource value: 2131821392
            public const int register_finish_text = 2131821392;
            
            // aapt resource value: 2131821393
            public const int register_first_name = 2131821393;
            
            // aapt resource value: 2131821394
            public const int register_invalid_code = 2131821394;
            
            // aapt resource value: 2131821395
            public const int register_main_top_text = 2131821395;
            
            // aapt resource value: 2131821396
            public const int register_next_button = 2131821396;
            
            // aapt resource value: 2131821397
            public const int register_password_constraint_eight_characters = 2131821397;
            
            // aapt resource value: 2131821398
            public const int register_password_constraint_lowercase = 2131821398;
            
            // aapt resource value: 2131821399
            public const int register_password_constraint_number = 2131821399;
            
            // aapt resource value: 2131821400
            public const int register_password_constraint_symbol = 2131821400;
            
            // aapt resource value: 2131821401
            public const int register_password_constraint_uppercase = 2131821401;
            
            // aapt resource value: 2131821402
            public const int register_privacy_text = 2131821402;
            
            // aapt resource value: 2131821403
            public const int register_privacy_textone = 2131821403;
            
            // aapt resource value: 2131821404
            public const int register_privacy_texttwo = 2131821404;
            
            // aapt resource value: 2131821405
            public const int register_resend_code = 2131821405;
            
            // aapt resource value: 2131821406
            public const int register_surname = 2131821406;
            
            // aapt resource value: 2131821407
            public const int register_terms_and_condition_text = 2131821407;
            
            // aapt resource value: 2131821408
            public const int register_verification_code = 2131821408;
            
            // aapt resource value: 2131821409
            public const int remove_picture = 2131821409;
            
            // aapt resource value: 2131821410
            public const int repeat_new_password = 2131821410;
            
            // aapt resource value: 2131821411
            public const int replace = 2131821411;
            
            // aapt resource value: 2131821412
            public const int request_biometric_activation_message = 2131821412;
            
            // aapt resource value: 2131821413
            public const int request_biometric_activation_title = 2131821413;
            
            // aapt resource value: 2131821414
            public const int request_localization_message = 2131821414;
            
            // aapt resource value: 2131821415
            public const int resetPassText = 2131821415;
            
            // aapt resource value: 2131821416
            public const int resgister_activation_title = 2131821416;
            
            // aapt resource value: 2131821417
            public const int resgister_activation_title_phone = 2131821417;
            
            // aapt resource value: 2131821418
            public const int resgister_cc_error_input = 2131821418;
            
            // aapt resource value: 2131821419
            public const int resgister_cc_input = 2131821419;
            
            // aapt resource value: 2131821420
            public const int resgister_cc_spinner = 2131821420;
            
            // aapt resource value: 2131821421
            public const int resgister_ce_error_input = 2131821421;
            
            // aapt resource value: 2131821422
            public const int resgister_ce_input = 2131821422;
            
            // aapt resource value: 2131821423
            public const int resgister_create_password_text = 2131821423;
            
            // aapt resource value: 2131821424
            public const int resgister_dni_error_input = 2131821424;
            
            // aapt resource value: 2131821425
            public const int resgister_dni_input = 2131821425;
            
            // aapt resource value: 2131821426
            public const int resgister_dni_spinner = 2131821426;
            
            // aapt resource value: 2131821427
            public const int resgister_done_button = 2131821427;
            
            // aapt resource value: 2131821428
            public const int resgister_email_input = 2131821428;
            
            // aapt resource value: 2131821429
            public const int resgister_fast_campos = 2131821429;
            
            // aapt resource value: 2131821430
            public const int resgister_fast_text = 2131821430;
            
            // aapt resource value: 2131821431
            public const int resgister_first_name_input = 2131821431;
            
            // aapt resource value: 2131821432
            public const int resgister_last_name_input = 2131821432;
            
            // aapt resource value: 2131821433
            public const int resgister_mandatory_input = 2131821433;
            
            // aapt resource value: 2131821434
            public const int resgister_next_button = 2131821434;
            
            // aapt resource value: 2131821435
            public const int resgister_nit_error_input = 2131821435;
            
            // aapt resource value: 2131821436
            public const int resgister_nit_input = 2131821436;
            
            // aapt resource value: 2131821437
            public const int resgister_nit_spinner = 2131821437;
            
            // aapt resource value: 2131821438
            public const int resgister_not_find_code_text = 2131821438;
            
            // aapt resource value: 2131821439
            public const int resgister_nuip_error_input = 2131821439;
            
            // aapt resource value: 2131821440
            public const int resgister_nuip_input = 2131821440;
            
            // aapt resource value: 2131821441
            public const int resgister_nuip_spinner = 2131821441;
            
            // aapt resource value: 2131821444
            public const int resgister_password = 2131821444;
            
            // aapt resource value: 2131821445
            public const int resgister_password_character_length = 2131821445;
            
            // aapt resource value: 2131821446
            public const int resgister_password_character_lower = 2131821446;
            
            // aapt resource value: 2131821447
            public const int resgister_password_character_number = 2131821447;
            
            // aapt resource value: 2131821448
            public const int resgister_password_character_symbol = 2131821448;
            
            // aapt resource value: 2131821449
            public const int resgister_password_character_upper = 2131821449;
            
            // aapt resource value: 2131821450
            public const int resgister_password_confirmation = 2131821450;
            
            // aapt resource value: 2131821451
            public const int resgister_password_input = 2131821451;
            
            // aapt resource value: 2131821442
            public const int resgister_pas_error_input = 2131821442;
            
            // aapt resource value: 2131821443
            public const int resgister_pas_input = 2131821443;
            
            // aapt resource value: 2131821452
            public const int resgister_phone_example_no_prefix_text = 2131821452;
            
            // aapt resource value: 2131821453
            public const int resgister_phone_example_text = 2131821453;
            
            // aapt resource value: 2131821454
            public const int resgister_phone_input = 2131821454;
            
            // aapt resource value: 2131821455
            public const int resgister_repeat_password_input = 2131821455;
            
            // aapt resource value: 2131821456
            public const int resgister_resend_code_text = 2131821456;
            
            // aapt resource value: 2131821457
            public const int resgister_rut_input = 2131821457;
            
            // aapt resource value: 2131821458
            public const int resgister_subtitle_text = 2131821458;
            
            // aapt resource value: 2131821459
            public const int resgister_title_text = 2131821459;
            
            // aapt resource value: 2131821460
            public const int resgister_verification_code_input = 2131821460;
            
            // aapt resource value: 2131821461
            public const int response_meter_reading = 2131821461;
            
            // aapt resource value: 2131821462
            public const int resume = 2131821462;
            
            // aapt resource value: 2131821463
            public const int resume_info_supply_checking_text = 2131821463;
            
            // aapt resource value: 2131821464
            public const int resume_info_supply_hello_text = 2131821464;
            
            // aapt resource value: 2131821465
            public const int resume_invoice_button_text = 2131821465;
            
            // aapt resource value: 2131821466
            public const int resume_options_calender_text = 2131821466;
            
            // aapt resource value: 2131821467
            public const int resume_options_payments_text = 2131821467;
            
            // aapt resource value: 2131821468
            public const int resume_options_receipts_text = 2131821468;
            
            // aapt resource value: 2131821469
            public const int resume_options_sos_text = 2131821469;
            
            // aapt resource value: 2131821470
            public const int resume_pay_button_text = 2131821470;
            
            // aapt resource value: 2131821471
            public const int resume_title_text = 2131821471;
            
            // aapt resource value: 2131821472
            public const int retry = 2131821472;
            
            // aapt resource value: 2131821473
            public const int retry_button = 2131821473;
            
            // aapt resource value: 2131821474
            public const int retry_description = 2131821474;
            
            // aapt resource value: 2131821475
            public const int retry_title = 2131821475;
            
            // aapt resource value: 2131821476
            public const int reverse_text = 2131821476;
            
            // aapt resource value: 2131821480
            public const int rooted_device_message = 2131821480;
            
            // aapt resource value: 2131821477
            public const int root_manager_action = 2131821477;
            
            // aapt resource value: 2131821478
            public const int root_manager_subtitle = 2131821478;
            
            // aapt resource value: 2131821479
            public const int root_manager_title = 2131821479;
            
            // aapt resource value: 2131821481
            public const int schedule_appointment_button = 2131821481;
            
            // aapt resource value: 2131821482
            public const int schedule_appointment_link = 2131821482;
            
            // aapt resource value: 2131821483
            public const int schedule_appointment_link_three = 2131821483;
            
            // aapt resource value: 2131821484
            public const int schedule_appointment_link_two = 2131821484;
            
            // aapt resource value: 2131821485
            public const int schedule_appointment_text = 2131821485;
            
            // aapt resource value: 2131821486
            public const int schedule_appointment_title = 2131821486;
            
            // aapt resource value: 2131821487
            public const int search_date = 2131821487;
            
            // aapt resource value: 2131821488
            public const int search_menu_title = 2131821488;
            
            // aapt resource value: 2131821491
            public const int secondary_phone = 2131821491;
            
            // aapt resource value: 2131821489
            public const int second_column = 2131821489;
            
            // aapt resource value: 2131821490
            public const int second_term = 2131821490;
            
            // aapt resource value: 2131821496
            public const int selection_date = 2131821496;
            
            // aapt resource value: 2131821492
            public const int select_agreement_fees = 2131821492;
            
            // aapt resource value: 2131821493
            public const int select_register_business = 2131821493;
            
            // aapt resource value: 2131821494
            public const int select_register_person = 2131821494;
            
            // aapt resource value: 2131821495
            public const int select_register_text = 2131821495;
            
            // aapt resource value: 2131821497
            public const int send_button = 2131821497;
            
            // aapt resource value: 2131821498
            public const int send_picture = 2131821498;
            
            // aapt resource value: 2131821499
            public const int show_legal_collection_validation = 2131821499;
            
            // aapt resource value: 2131821500
            public const int smartmeter_accurate_info_text = 2131821500;
            
            // aapt resource value: 2131821501
            public const int smartmeter_back_to_day = 2131821501;
            
            // aapt resource value: 2131821502
            public const int smartmeter_back_to_historical = 2131821502;
            
            // aapt resource value: 2131821503
            public const int smartmeter_back_to_month = 2131821503;
            
            // aapt resource value: 2131821504
            public const int smartmeter_back_to_week = 2131821504;
            
            // aapt resource value: 2131821505
            public const int smartmeter_button_detail_text = 2131821505;
            
            // aapt resource value: 2131821506
            public const int smartmeter_daily_total_consumption_text = 2131821506;
            
            // aapt resource value: 2131821507
            public const int smartmeter_detail_comsumption_goal = 2131821507;
            
            // aapt resource value: 2131821508
            public const int smartmeter_detail_comsumption_goal_button = 2131821508;
            
            // aapt resource value: 2131821509
            public const int smartmeter_detail_max_title_text = 2131821509;
            
            // aapt resource value: 2131821510
            public const int smartmeter_detail_max_value_text = 2131821510;
            
            // aapt resource value: 2131821511
            public const int smartmeter_detail_min_title_text = 2131821511;
            
            // aapt resource value: 2131821512
            public const int smartmeter_detail_min_value_text = 2131821512;
            
            // aapt resource value: 2131821513
            public const int smartmeter_detail_tap_info = 2131821513;
            
            // aapt resource value: 2131821514
            public const int smartmeter_detail_title_text = 2131821514;
            
            // aapt resource value: 2131821515
            public const int smartmeter_empty_information = 2131821515;
            
            // aapt resource value: 2131821516
            public const int smartmeter_first_tab_text = 2131821516;
            
            // aapt resource value: 2131821517
            public const int smartmeter_historical_more = 2131821517;
            
            // aapt resource value: 2131821518
            public const int smartmeter_historical_reading = 2131821518;
            
            // aapt resource value: 2131821519
            public const int smartmeter_hourly_total_consumption_text = 2131821519;
            
            // aapt resource value: 2131821520
            public const int smartmeter_kwh_text = 2131821520;
            
            // aapt resource value: 2131821521
            public const int smartmeter_second_tab_text = 2131821521;
            
            // aapt resource value: 2131821522
            public const int smartmeter_section_title_text = 2131821522;
            
            // aapt resource value: 2131821523
            public const int smartmeter_tap_info_title_text = 2131821523;
            
            // aapt resource value: 2131821524
            public const int smartmeter_third_tab_text = 2131821524;
            
            // aapt resource value: 2131821525
            public const int smartmeter_weekly_bar_text = 2131821525;
            
            // aapt resource value: 2131821526
            public const int smartmeter_weekly_total_consumption_text = 2131821526;
            
            // aapt resource value: 2131821527
            public const int society_invalid = 2131821527;
            
            // aapt resource value: 2131821528
            public const int sorry = 2131821528;
            
            // aapt resource value: 2131821529
            public const int sos_home_emergency_between = 2131821529;
            
            // aapt resource value: 2131821530
            public const int sos_home_emergency_hours = 2131821530;
            
            // aapt resource value: 2131821531
            public const int sos_home_emergency_payment = 2131821531;
            
            // aapt resource value: 2131821532
            public const int sos_home_form_success = 2131821532;
            
            // aapt resource value: 2131821533
            public const int sos_home_form_success_body = 2131821533;
            
            // aapt resource value: 2131821534
            public const int sos_home_response_text_footer = 2131821534;
            
            // aapt resource value: 2131821535
            public const int start = 2131821535;
            
            // aapt resource value: 2131821536
            public const int state = 2131821536;
            
            // aapt resource value: 2131821537
            public const int status_bar_notification_info_overflow = 2131821537;
            
            // aapt resource value: 2131821538
            public const int status_cases_empty_results = 2131821538;
            
            // aapt resource value: 2131821539
            public const int status_cases_empty_results_try_again = 2131821539;
            
            // aapt resource value: 2131821540
            public const int street_lighting_description = 2131821540;
            
            // aapt resource value: 2131821541
            public const int street_lighting_subtitle = 2131821541;
            
            // aapt resource value: 2131821542
            public const int street_lighting_title = 2131821542;
            
            // aapt resource value: 2131821543
            public const int street_lighting_to_whatsapp_action = 2131821543;
            
            // aapt resource value: 2131821545
            public const int stret_lighting_confirm_lighting_button = 2131821545;
            
            // aapt resource value: 2131821544
            public const int stret_lighting_confir_button = 2131821544;
            
            // aapt resource value: 2131821546
            public const int stret_lighting_find_address_in_the_map = 2131821546;
            
            // aapt resource value: 2131821547
            public const int stret_lighting_report_button = 2131821547;
            
            // aapt resource value: 2131821548
            public const int stret_lighting_report_observation_hint = 2131821548;
            
            // aapt resource value: 2131821549
            public const int stret_lighting_report_reason_spinner_hint = 2131821549;
            
            // aapt resource value: 2131821550
            public const int stret_lighting_report_reference_example = 2131821550;
            
            // aapt resource value: 2131821551
            public const int stret_lighting_report_reference_hint = 2131821551;
            
            // aapt resource value: 2131821552
            public const int stret_lighting_report_title = 2131821552;
            
            // aapt resource value: 2131821553
            public const int stret_lighting_sumary_description_text = 2131821553;
            
            // aapt resource value: 2131821554
            public const int stret_lighting_sumary_header_text = 2131821554;
            
            // aapt resource value: 2131821555
            public const int stret_lighting_sumary_numberof_request_text = 2131821555;
            
            // aapt resource value: 2131821556
            public const int stret_lighting_sumary_resume_button = 2131821556;
            
            // aapt resource value: 2131821557
            public const int stret_lighting_toolbar_text = 2131821557;
            
            // aapt resource value: 2131821558
            public const int successful_process = 2131821558;
            
            // aapt resource value: 2131821559
            public const int successful_process_body = 2131821559;
            
            // aapt resource value: 2131821560
            public const int successful_process_body_three = 2131821560;
            
            // aapt resource value: 2131821561
            public const int successful_process_body_two = 2131821561;
            
            // aapt resource value: 2131821562
            public const int summary_of_the_agreement_credit = 2131821562;
            
            // aapt resource value: 2131821563
            public const int supplies_client_number = 2131821563;
            
            // aapt resource value: 2131821564
            public const int supplies_list_subtitle = 2131821564;
            
            // aapt resource value: 2131821565
            public const int supply_info_title = 2131821565;
            
            // aapt resource value: 2131821566
            public const int suscribe_invoice_bar_text = 2131821566;
            
            // aapt resource value: 2131821567
            public const int suscribe_invoice_list_accion_default = 2131821567;
            
            // aapt resource value: 2131821568
            public const int suscribe_invoice_list_accion_suscribe = 2131821568;
            
            // aapt resource value: 2131821569
            public const int suscribe_invoice_list_text_body = 2131821569;
            
            // aapt resource value: 2131821570
            public const int suscribe_invoice_profile_view = 2131821570;
            
            // aapt resource value: 2131821571
            public const int suscribe_invoice_response_body_affiliate = 2131821571;
            
            // aapt resource value: 2131821572
            public const int suscribe_invoice_response_body_affiliate_error = 2131821572;
            
            // aapt resource value: 2131821573
            public const int suscribe_invoice_response_body_update = 2131821573;
            
            // aapt resource value: 2131821574
            public const int suscribe_invoice_response_body_update_error = 2131821574;
            
            // aapt resource value: 2131821575
            public const int suscribe_invoice_response_title_affiliate = 2131821575;
            
            // aapt resource value: 2131821576
            public const int suscribe_invoice_response_title_affiliate_error = 2131821576;
            
            // aapt resource value: 2131821577
            public const int suscribe_invoice_response_title_term = 2131821577;
            
            // aapt resource value: 2131821578
            public const int suscribe_invoice_response_title_update = 2131821578;
            
            // aapt resource value: 2131821579
            public const int suscribe_invoice_response_title_update_error = 2131821579;
            
            // aapt resource value: 2131821580
            public const int suscribe_invoice_terms_text = 2131821580;
            
            // aapt resource value: 2131821581
            public const int suscribe_invoice_text = 2131821581;
            
            // aapt resource value: 2131821583
            public const int suscribe_invoice_text_button = 2131821583;
            
            // aapt resource value: 2131821584
            public const int suscribe_invoice_text_button_edit = 2131821584;
            
            // aapt resource value: 2131821585
            public const int suscribe_invoice_text_check_1 = 2131821585;
            
            // aapt resource value: 2131821586
            public const int suscribe_invoice_text_email = 2131821586;
            
            // aapt resource value: 2131821587
            public const int suscribe_invoice_text_terms = 2131821587;
            
            // aapt resource value: 2131821588
            public const int suscribe_invoice_text_terms_update = 2131821588;
            
            // aapt resource value: 2131821589
            public const int suscribe_invoice_text_terms_upper = 2131821589;
            
            // aapt resource value: 2131821582
            public const int suscribe_invoice_text_Update = 2131821582;
            
            // aapt resource value: 2131821590
            public const int suscribe_invoice_view_terms = 2131821590;
            
            // aapt resource value: 2131821591
            public const int suscribe_invoice_withoutsupply_descr = 2131821591;
            
            // aapt resource value: 2131821592
            public const int suscribe_invoice_withoutsupply_title = 2131821592;
            
            // aapt resource value: 2131821593
            public const int suspension_date = 2131821593;
            
            // aapt resource value: 2131821594
            public const int symbol_bullet = 2131821594;
            
            // aapt resource value: 2131821595
            public const int terms = 2131821595;
            
            // aapt resource value: 2131821596
            public const int terms_condition_agree_text = 2131821596;
            
            // aapt resource value: 2131821597
            public const int terms_condition_app_bar_title_text = 2131821597;
            
            // aapt resource value: 2131821598
            public const int terms_condition_disagree_text = 2131821598;
            
            // aapt resource value: 2131821599
            public const int terms_condition_payment_description_text = 2131821599;
            
            // aapt resource value: 2131821600
            public const int terms_condition_text = 2131821600;
            
            // aapt resource value: 2131821601
            public const int terms_condition_title_text = 2131821601;
            
            // aapt resource value: 2131821602
            public const int text_terms_condition_des1 = 2131821602;
            
            // aapt resource value: 2131821603
            public const int text_terms_condition_des2 = 2131821603;
            
            // aapt resource value: 2131821604
            public const int text_terms_condition_des3 = 2131821604;
            
            // aapt resource value: 2131821605
            public const int text_terms_condition_des4 = 2131821605;
            
            // aapt resource value: 2131821606
            public const int text_terms_condition_des5 = 2131821606;
            
            // aapt resource value: 2131821607
            public const int text_terms_condition_subtitle1 = 2131821607;
            
            // aapt resource value: 2131821608
            public const int text_terms_condition_subtitle2 = 2131821608;
            
            // aapt resource value: 2131821609
            public const int text_terms_condition_subtitle3 = 2131821609;
            
            // aapt resource value: 2131821610
            public const int text_terms_condition_subtitle4 = 2131821610;
            
            // aapt resource value: 2131821611
            public const int text_terms_condition_subtitle5 = 2131821611;
            
            // aapt resource value: 2131821612
            public const int text_terms_condition_title = 2131821612;
            
            // aapt resource value: 2131821613
            public const int third_column = 2131821613;
            
            // aapt resource value: 2131821614
            public const int third_term = 2131821614;
            
            // aapt resource value: 2131821615
            public const int title_supplylist_contact = 2131821615;
            
            // aapt resource value: 2131821616
            public const int title_terms = 2131821616;
            
            // aapt resource value: 2131821617
            public const int two_yeas_ago = 2131821617;
            
            // aapt resource value: 2131821618
            public const int type_id = 2131821618;
            
            // aapt resource value: 2131821619
            public const int understood = 2131821619;
            
            // aapt resource value: 2131821620
            public const int update_force_button = 2131821620;
            
            // aapt resource value: 2131821621
            public const int update_force_message = 2131821621;
            
            // aapt resource value: 2131820544
            public const int URL_NOT_FOUND = 2131820544;
            
            // aapt resource value: 2131821622
            public const int username = 2131821622;
            
            // aapt resource value: 2131821623
            public const int username2 = 2131821623;
            
            // aapt resource value: 2131821624
            public const int username_recovery_enter_document_body = 2131821624;
            
            // aapt resource value: 2131821625
            public const int username_recovery_enter_document_header = 2131821625;
            
            // aapt resource value: 2131821626
            public const int username_recovery_select_username_header = 2131821626;
            
            // aapt resource value: 2131821627
            public const int validate_supply_search_client = 2131821627;
            
            // aapt resource value: 2131821628
            public const int validate_supply_subtitle = 2131821628;
            
            // aapt resource value: 2131821629
            public const int validate_supply_title = 2131821629;
            
            // aapt resource value: 2131821630
            public const int virtual_invoice_suscribe_text = 2131821630;
            
            // aapt resource value: 2131821631
            public const int we_want_help_you = 2131821631;
            
            // aapt resource value: 2131821632
            public const int without_data = 2131821632;
            
            // aapt resource value: 2131821633
            public const int without_debt_body = 2131821633;
            
            // aapt resource value: 2131821634
            public const int without_debt_title = 2131821634;
            
            // aapt resource value: 2131821635
            public const int without_information = 2131821635;
            
            // aapt resource value: 2131821636
            public const int without_information_for_selected_year = 2131821636;
            
            // aapt resource value: 2131821637
            public const int without_information_for_this_year = 2131821637;
            
            // aapt resource value: 2131821638
            public const int your_debt = 2131821638;
        }
    }
}
#pragma warning restore 1591
