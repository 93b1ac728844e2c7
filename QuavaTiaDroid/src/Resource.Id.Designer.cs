#pragma warning disable 1591

namespace QuavaTia.Droid {
	
	public partial class Resource {

		public partial class Id {
			
			public const int ab_switch_biometric = 2131361808;
			
			public const int accelerate = 2131361809;
			
			public const int acceptButton = 2131361810;
			
			public const int acceptErrorButton = 2131361811;
			
			public const int accessibility_action_clickable_span = 2131361812;
			
			public const int accessibility_custom_action_0 = 2131361813;
			
			public const int accessibility_custom_action_1 = 2131361814;
			
			public const int accessibility_custom_action_10 = 2131361815;
			
			public const int accessibility_custom_action_11 = 2131361816;
			
			public const int accessibility_custom_action_12 = 2131361817;
			
			public const int accessibility_custom_action_13 = 2131361818;
			
			public const int accessibility_custom_action_14 = 2131361819;
			
			public const int accessibility_custom_action_15 = 2131361820;
			
			public const int accessibility_custom_action_16 = 2131361821;
			
			public const int accessibility_custom_action_17 = 2131361822;
			
			public const int accessibility_custom_action_18 = 2131361823;
			
			public const int accessibility_custom_action_19 = 2131361824;
			
			public const int accessibility_custom_action_2 = 2131361825;
			
			public const int accessibility_custom_action_20 = 2131361826;
			
			public const int accessibility_custom_action_21 = 2131361827;
			
			public const int accessibility_custom_action_22 = 2131361828;
			
			public const int accessibility_custom_action_23 = 2131361829;
			
			public const int accessibility_custom_action_24 = 2131361830;
			
			public const int accessibility_custom_action_25 = 2131361831;
			
			public const int accessibility_custom_action_26 = 2131361832;
			
			public const int accessibility_custom_action_27 = 2131361833;
			
			public const int accessibility_custom_action_28 = 2131361834;
			
			public const int accessibility_custom_action_29 = 2131361835;
			
			public const int accessibility_custom_action_3 = 2131361836;
			
			public const int accessibility_custom_action_30 = 2131361837;
			
			public const int accessibility_custom_action_31 = 2131361838;
			
			public const int accessibility_custom_action_4 = 2131361839;
			
			public const int accessibility_custom_action_5 = 2131361840;
			
			public const int accessibility_custom_action_6 = 2131361841;
			
			public const int accessibility_custom_action_7 = 2131361842;
			
			public const int accessibility_custom_action_8 = 2131361843;
			
			public const int accessibility_custom_action_9 = 2131361844;
			
			public const int account_check = 2131361845;
			
			public const int account_name = 2131361846;
			
			public const int accurateInfoTextView = 2131361847;
			
			public const int action0 = 2131361848;
			
			public const int actionExceptionButton = 2131361849;
			
			public const int actions = 2131361867;
			
			public const int action_bar = 2131361850;
			
			public const int action_bar_activity_content = 2131361851;
			
			public const int action_bar_container = 2131361852;
			
			public const int action_bar_root = 2131361853;
			
			public const int action_bar_spinner = 2131361854;
			
			public const int action_bar_subtitle = 2131361855;
			
			public const int action_bar_title = 2131361856;
			
			public const int action_container = 2131361857;
			
			public const int action_context_bar = 2131361858;
			
			public const int action_divider = 2131361859;
			
			public const int action_image = 2131361860;
			
			public const int action_menu_divider = 2131361861;
			
			public const int action_menu_presenter = 2131361862;
			
			public const int action_mode_bar = 2131361863;
			
			public const int action_mode_bar_stub = 2131361864;
			
			public const int action_mode_close_button = 2131361865;
			
			public const int action_text = 2131361866;
			
			public const int activityContactFormNotifCheck = 2131361868;
			
			public const int activityContactFormNotifText = 2131361869;
			
			public const int activity_chooser_view_content = 2131361870;
			
			public const int @add = 2131361871;
			
			public const int addButton = 2131361872;
			
			public const int addDocumentRelativeLayout = 2131361873;
			
			public const int addressAgreementApprovedTextView = 2131361877;
			
			public const int addressAgreementErrorTextView = 2131361878;
			
			public const int addressAgreementNotAllowedTextView = 2131361879;
			
			public const int addressContainerRelativeLayout = 2131361880;
			
			public const int addressContentLinearLayout = 2131361881;
			
			public const int addressTextAts = 2131361882;
			
			public const int addressTextView = 2131361883;
			
			public const int addresTextView = 2131361876;
			
			public const int addSupplyButton = 2131361874;
			
			public const int addSupplyLinearLayout = 2131361875;
			
			public const int adjust_height = 2131361884;
			
			public const int adjust_width = 2131361885;
			
			public const int adressTextView = 2131361886;
			
			public const int aep_btn_biometric = 2131361887;
			
			public const int agreeButton = 2131361888;
			
			public const int agreeButtonDialog = 2131361889;
			
			public const int agreeButtonUpdate = 2131361890;
			
			public const int agreeCentralRiskTextView = 2131361891;
			
			public const int agreementButton = 2131361897;
			
			public const int agreementInfoContainerLinearLayout = 2131361898;
			
			public const int agreementInfoFirstTextView = 2131361899;
			
			public const int agreementInfoIncludeCustomToolbar = 2131361900;
			
			public const int agreementInfoSecondTextView = 2131361901;
			
			public const int agreementInfoTextThirdTextView = 2131361902;
			
			public const int agreementInfoTitleTextView = 2131361903;
			
			public const int agreementSuccessProcessTextView = 2131361904;
			
			public const int agreementTermsClicTextView = 2131361905;
			
			public const int agree_button = 2131361892;
			
			public const int agree_payment_condition_text = 2131361893;
			
			public const int agree_terms_and_condition_text = 2131361894;
			
			public const int agree_text = 2131361895;
			
			public const int agree_text_suscribe = 2131361896;
			
			public const int alertTitle = 2131361906;
			
			public const int aligned = 2131361907;
			
			public const int all = 2131361908;
			
			public const int ALT = 2131361792;
			
			public const int always = 2131361909;
			
			public const int amount = 2131361910;
			
			public const int amountHPayment = 2131361911;
			
			public const int amountView = 2131361912;
			
			public const int amount_available_credit_card = 2131361913;
			
			public const int amount_space_credit_card = 2131361914;
			
			public const int amount_used_credit_card = 2131361915;
			
			public const int animateToEnd = 2131361916;
			
			public const int animateToStart = 2131361917;
			
			public const int anotherWayOfPayLinearLayout = 2131361918;
			
			public const int app_bar = 2131361919;
			
			public const int arrowRightBlueImageView = 2131361920;
			
			public const int arrowRightImage = 2131361921;
			
			public const int arrowRightImageView = 2131361922;
			
			public const int asConfigured = 2131361923;
			
			public const int @async = 2131361924;
			
			public const int atsApprovedButton = 2131361925;
			
			public const int atsApprovedCase = 2131361926;
			
			public const int atsApprovedPaymentDate = 2131361927;
			
			public const int atsBadgeView = 2131361928;
			
			public const int atsIconRelativeLayout = 2131361929;
			
			public const int atsRelativeLayout = 2131361930;
			
			public const int ats_disapproved_body = 2131361931;
			
			public const int ats_disapproved_title = 2131361932;
			
			public const int ats_fragment = 2131361933;
			
			public const int ats_generate_fragment = 2131361934;
			
			public const int ats_payment_date = 2131361935;
			
			public const int attachPhotoLinearLayout = 2131361936;
			
			public const int auto = 2131361937;
			
			public const int autoComplete = 2131361938;
			
			public const int autoCompleteToEnd = 2131361939;
			
			public const int autoCompleteToStart = 2131361940;
			
			public const int automatic = 2131361941;
			
			public const int backBtn = 2131361942;
			
			public const int backBtn2 = 2131361943;
			
			public const int backButtonTextImageComponent = 2131361944;
			
			public const int backGroundLinearLayout = 2131361945;
			
			public const int backLinearLayout = 2131361946;
			
			public const int backToResumeBtn = 2131361947;
			
			public const int barrier = 2131361949;
			
			public const int barView = 2131361948;
			
			public const int baseline = 2131361950;
			
			public const int beginning = 2131361952;
			
			public const int beginOnFirstDraw = 2131361951;
			
			public const int blackoutLinearLayout = 2131361953;
			
			public const int blackoutListFragment = 2131361954;
			
			public const int blackoutScheduleLinearLayout = 2131361955;
			
			public const int blackoutScrollView = 2131361956;
			
			public const int blackout_schedule_container = 2131361957;
			
			public const int blocking = 2131361958;
			
			public const int bodyAgreementNotAllowedTextView = 2131361959;
			
			public const int bodyFirstMessageTextView = 2131361960;
			
			public const int botom_view = 2131361961;
			
			public const int bottom = 2131361962;
			
			public const int bottomInfoLayout = 2131361963;
			
			public const int bottomLinearLayout = 2131361964;
			
			public const int bottomNavigation = 2131361965;
			
			public const int bottomView = 2131361966;
			
			public const int bottomViewFrameLayout = 2131361967;
			
			public const int bottom_sheet = 2131361968;
			
			public const int bounce = 2131361969;
			
			public const int branchesAndPaymentLinearLayout = 2131361970;
			
			public const int branches_payment_container = 2131361971;
			
			public const int browser_actions_header_text = 2131361972;
			
			public const int browser_actions_menu_items = 2131361975;
			
			public const int browser_actions_menu_item_icon = 2131361973;
			
			public const int browser_actions_menu_item_text = 2131361974;
			
			public const int browser_actions_menu_view = 2131361976;
			
			public const int btnAcceptActionDismiss = 2131361977;
			
			public const int btnAceptar = 2131361978;
			
			public const int btnAceptarError = 2131361979;
			
			public const int btnAceptarWarning = 2131361980;
			
			public const int btnActivateNotConnection = 2131361981;
			
			public const int btnAddDocumentFinish = 2131361982;
			
			public const int btnBack = 2131361983;
			
			public const int btnCancelarWarning = 2131361984;
			
			public const int btnCancellAction = 2131361985;
			
			public const int btnChangePassword = 2131361986;
			
			public const int btnChangeUsernameFinish = 2131361987;
			
			public const int btnCheckInNext = 2131361988;
			
			public const int btnClose = 2131361989;
			
			public const int btnCompletionConsentNext = 2131361990;
			
			public const int btnConsultar = 2131361991;
			
			public const int btnConsumptionBtnRetryBarGraphic = 2131361992;
			
			public const int btnDialogDeleteUserCancel = 2131361993;
			
			public const int btnDialogDeleteUserConfirm = 2131361994;
			
			public const int btnDocumentNumberNext = 2131361995;
			
			public const int btnEnterDocumentNext = 2131361996;
			
			public const int btnEnterUsernameNext = 2131361997;
			
			public const int btnErrorGenericRetry = 2131361998;
			
			public const int btnFinishCheckInFinish = 2131361999;
			
			public const int btnHomeConsumptionBtnGoToPayments = 2131362000;
			
			public const int btnHomeConsumptionBtnPay = 2131362001;
			
			public const int btnHomeConsumptionBtnRetryDebts = 2131362002;
			
			public const int btnHomeConsumptionOpenInvoice = 2131362003;
			
			public const int btnHomeConsumptionSeeInvoice = 2131362004;
			
			public const int btnHomeConsumptionSeeMore = 2131362005;
			
			public const int btnLoginEnter = 2131362006;
			
			public const int btnLoginFacebook = 2131362007;
			
			public const int btnLoginGoogle = 2131362008;
			
			public const int btnLoginRecoverPassword = 2131362009;
			
			public const int btnLoginRecoverUsername = 2131362010;
			
			public const int btnMergeEnter = 2131362011;
			
			public const int btnMergeRecoverPassword = 2131362012;
			
			public const int btnOK = 2131362013;
			
			public const int btnOKdismiss = 2131362014;
			
			public const int btnRecoverPasswordFinish = 2131362015;
			
			public const int btnRecoverPasswordResend = 2131362016;
			
			public const int btnRecoverUserFinish = 2131362017;
			
			public const int btnRecoverUsernameNewUsernameFinish = 2131362018;
			
			public const int btnRecoverUsernameResend = 2131362019;
			
			public const int btnRegFast2Next = 2131362020;
			
			public const int btnRegisterActionDialog = 2131362021;
			
			public const int btnReverseEnter = 2131362022;
			
			public const int btnReverseRecoverPassword = 2131362023;
			
			public const int btnSaveEdit = 2131362024;
			
			public const int btnVerifyFinish = 2131362025;
			
			public const int btnVerifyResend = 2131362026;
			
			public const int btn_go_to_resume = 2131362027;
			
			public const int businessButton = 2131362028;
			
			public const int businessregisterButton = 2131362029;
			
			public const int buttonImageView = 2131362030;
			
			public const int buttonPanel = 2131362031;
			
			public const int buttonSearchCalendar = 2131362032;
			
			public const int button_agree_ats = 2131362033;
			
			public const int button_cancel_ats = 2131362034;
			
			public const int button_disapproved_ats = 2131362035;
			
			public const int button_quota = 2131362036;
			
			public const int cache_measures = 2131362037;
			
			public const int calendarToResumenButton = 2131362038;
			
			public const int calenderInvoiceArrowRightImageView = 2131362039;
			
			public const int calenderInvoiceImageView = 2131362040;
			
			public const int cameraLinearLayout = 2131362041;
			
			public const int cancelButton = 2131362042;
			
			public const int cancelKeyboardButton = 2131362043;
			
			public const int cancel_action = 2131362044;
			
			public const int cantProcessBackBtn = 2131362045;
			
			public const int caseNumberTextView = 2131362046;
			
			public const int casesFilterEditText = 2131362065;
			
			public const int casesListRecyclerView = 2131362066;
			
			public const int cases_status_fragment = 2131362067;
			
			public const int case_detail_address = 2131362047;
			
			public const int case_detail_canal = 2131362048;
			
			public const int case_detail_case_number = 2131362049;
			
			public const int case_detail_client_number = 2131362050;
			
			public const int case_detail_date = 2131362051;
			
			public const int case_detail_description = 2131362052;
			
			public const int case_detail_icon_direction = 2131362053;
			
			public const int case_detail_reason = 2131362054;
			
			public const int case_detail_reference = 2131362055;
			
			public const int case_detail_status = 2131362056;
			
			public const int case_item_address = 2131362057;
			
			public const int case_item_button_select = 2131362058;
			
			public const int case_item_case_number = 2131362059;
			
			public const int case_item_client_number = 2131362060;
			
			public const int case_item_date = 2131362061;
			
			public const int case_item_icon_direction = 2131362062;
			
			public const int case_item_reason = 2131362063;
			
			public const int case_item_status = 2131362064;
			
			public const int categoryLinearLayout = 2131362068;
			
			public const int categoryMaterialSpinner = 2131362069;
			
			public const int cellNumberInputLayout = 2131362071;
			
			public const int celNumber = 2131362070;
			
			public const int center = 2131362072;
			
			public const int centerView = 2131362073;
			
			public const int center_horizontal = 2131362074;
			
			public const int center_vertical = 2131362075;
			
			public const int chain = 2131362076;
			
			public const int chains = 2131362077;
			
			public const int changeButton = 2131362078;
			
			public const int changePasswordButton = 2131362079;
			
			public const int changePasswordRelativeLayout = 2131362080;
			
			public const int changeUsernameRelativeLayout = 2131362081;
			
			public const int chartLayout = 2131362082;
			
			public const int chatToAtentionLinearLayout = 2131362083;
			
			public const int chatToAttentionButton = 2131362084;
			
			public const int chatToAttentionText = 2131362085;
			
			public const int checkbox = 2131362098;
			
			public const int checkCentralRiskImageView = 2131362086;
			
			public const int checkcurrentconsumptionTextView = 2131362099;
			
			public const int @checked = 2131362100;
			
			public const int checkInPasswordCapitalLetterImageView = 2131362087;
			
			public const int checkInPasswordCapitalLetterTextView = 2131362088;
			
			public const int checkInPasswordCharactersImageView = 2131362089;
			
			public const int checkInPasswordCharactersTextView = 2131362090;
			
			public const int checkInPasswordLowerCaseImageView = 2131362091;
			
			public const int checkInPasswordLowerCaseTextView = 2131362092;
			
			public const int checkInPasswordNumberImageView = 2131362093;
			
			public const int checkInPasswordNumberTextView = 2131362094;
			
			public const int checkInPasswordSymbolImageView = 2131362095;
			
			public const int checkInPasswordSymbolTextView = 2131362096;
			
			public const int checkTermsImageView = 2131362097;
			
			public const int chronometer = 2131362101;
			
			public const int cityMaterialSpinner = 2131362102;
			
			public const int cityTextView = 2131362103;
			
			public const int clientLinearLayout = 2131362104;
			
			public const int client_number_detail = 2131362105;
			
			public const int clip_horizontal = 2131362106;
			
			public const int clip_vertical = 2131362107;
			
			public const int closeImageView = 2131362108;
			
			public const int closeLinearLayout = 2131362109;
			
			public const int closeMarkerImageView = 2131362110;
			
			public const int closeSesionButton = 2131362111;
			
			public const int closeSessionLinearLayout = 2131362112;
			
			public const int collapseActionView = 2131362113;
			
			public const int confirmButton = 2131362114;
			
			public const int confirmEmergencyButton = 2131362115;
			
			public const int confirmKeyboardButton = 2131362116;
			
			public const int confirmLightingButton = 2131362117;
			
			public const int connectButton = 2131362118;
			
			public const int connectImageView = 2131362119;
			
			public const int connectRelativeLayout = 2131362120;
			
			public const int consumo_view = 2131362121;
			
			public const int consumption = 2131362122;
			
			public const int consumptiongraphLinearLayout = 2131362125;
			
			public const int consumptioninforetrygridLinearLayout = 2131362126;
			
			public const int consumptionmessageerrorgridLinearLayout = 2131362127;
			
			public const int consumptionretrygridButton = 2131362128;
			
			public const int consumptionTextView = 2131362123;
			
			public const int consumptionTitleTextView = 2131362124;
			
			public const int contactEmail = 2131362129;
			
			public const int contactFormReportScrollView = 2131362130;
			
			public const int contactLabel = 2131362131;
			
			public const int contactListFragment = 2131362132;
			
			public const int contactSubLabel = 2131362133;
			
			public const int contactToEvvanixLinearLayout = 2131362134;
			
			public const int container = 2131362135;
			
			public const int containerImageView = 2131362136;
			
			public const int containerViewPager = 2131362137;
			
			public const int container_center = 2131362138;
			
			public const int container_fragment = 2131362139;
			
			public const int content = 2131362140;
			
			public const int contentPanel = 2131362141;
			
			public const int coordinator = 2131362142;
			
			public const int cos = 2131362143;
			
			public const int countSelectedElementsTextView = 2131362144;
			
			public const int createPaymentBtn = 2131362145;
			
			public const int creditCardDetail = 2131362146;
			
			public const int creditCardSpaceRelativeLayout = 2131362147;
			
			public const int creditCard_address_client = 2131362148;
			
			public const int creditCard_number_client = 2131362149;
			
			public const int creditSpaceImageView = 2131362150;
			
			public const int credit_card_info_used = 2131362151;
			
			public const int CTRL = 2131361793;
			
			public const int currentPasswordEditText = 2131362152;
			
			public const int currentPasswordTextInputLayout = 2131362153;
			
			public const int currentyearButton = 2131362154;
			
			public const int custom = 2131362155;
			
			public const int customCarousel = 2131362156;
			
			public const int customPanel = 2131362157;
			
			public const int customToolbar = 2131362158;
			
			public const int dark = 2131362159;
			
			public const int date = 2131362160;
			
			public const int dateHPayment = 2131362161;
			
			public const int dateLinearLayout = 2131362162;
			
			public const int datesCalendarLinearLayout = 2131362167;
			
			public const int dateTextView = 2131362163;
			
			public const int dateView = 2131362164;
			
			public const int date_pay_detail = 2131362165;
			
			public const int date_text = 2131362166;
			
			public const int debtAmount = 2131362168;
			
			public const int debtamountTextView = 2131362170;
			
			public const int debtduedateTextView = 2131362171;
			
			public const int debtlistLinearLayout = 2131362172;
			
			public const int debtListRecyclerView = 2131362169;
			
			public const int debttypenameTextView = 2131362173;
			
			public const int debttypenumberTextView = 2131362174;
			
			public const int decelerate = 2131362175;
			
			public const int decelerateAndComplete = 2131362176;
			
			public const int decor_content_parent = 2131362177;
			
			public const int default_activity_button = 2131362178;
			
			public const int deleteButton = 2131362179;
			
			public const int deleteImageView = 2131362180;
			
			public const int deleteLinearLayout = 2131362181;
			
			public const int deleteNotificationsRecyclerView = 2131362182;
			
			public const int deliveryDayTextView = 2131362183;
			
			public const int deltaRelative = 2131362184;
			
			public const int dependency_ordering = 2131362185;
			
			public const int depth = 2131362186;
			
			public const int descriptionEmailTextView = 2131362187;
			
			public const int descriptionExceptionTextView = 2131362188;
			
			public const int descriptionTextView = 2131362189;
			
			public const int description_text = 2131362190;
			
			public const int design_bottom_sheet = 2131362191;
			
			public const int design_menu_item_action_area = 2131362192;
			
			public const int design_menu_item_action_area_stub = 2131362193;
			
			public const int design_menu_item_text = 2131362194;
			
			public const int design_navigation_view = 2131362195;
			
			public const int detailMaxTitleTextView = 2131362196;
			
			public const int detailMaxValueTextView = 2131362197;
			
			public const int detailMinTitleTextView = 2131362198;
			
			public const int detailMinValueTextView = 2131362199;
			
			public const int detailPlace = 2131362200;
			
			public const int dgta_btn_negative_action = 2131362201;
			
			public const int dgta_btn_negative_positive = 2131362202;
			
			public const int dgta_tv_message = 2131362203;
			
			public const int dialog_button = 2131362204;
			
			public const int digitalAgreementsBadgeView = 2131362206;
			
			public const int digitalAgreementsIconRelativeLayout = 2131362207;
			
			public const int digitalAgreementsRelativeLayout = 2131362208;
			
			public const int digital_agreements_fragment = 2131362209;
			
			public const int digReceiptsFilterEditText = 2131362205;
			
			public const int dimensions = 2131362210;
			
			public const int direct = 2131362211;
			
			public const int disableHome = 2131362212;
			
			public const int disablePostScroll = 2131362213;
			
			public const int disableScroll = 2131362214;
			
			public const int disagreeButton = 2131362215;
			
			public const int disagreementCentralRiskTextView = 2131362217;
			
			public const int disagree_button = 2131362216;
			
			public const int dividerSupplyList = 2131362218;
			
			public const int dlgLoadingWhite = 2131362219;
			
			public const int dni_B2B = 2131362220;
			
			public const int dni_B2C = 2131362221;
			
			public const int documentEditText = 2131362222;
			
			public const int documentNumber = 2131362223;
			
			public const int documentNumberEditText = 2131362224;
			
			public const int documentNumberTextView = 2131362225;
			
			public const int documentTextInputLayout = 2131362226;
			
			public const int documentType = 2131362227;
			
			public const int documentTypeMaterialSpinner = 2131362228;
			
			public const int downloadPaymentAgreementTextView = 2131362229;
			
			public const int dragDown = 2131362230;
			
			public const int dragEnd = 2131362231;
			
			public const int dragLeft = 2131362232;
			
			public const int dragRight = 2131362233;
			
			public const int dragStart = 2131362234;
			
			public const int dragUp = 2131362235;
			
			public const int easeIn = 2131362236;
			
			public const int easeInOut = 2131362237;
			
			public const int easeOut = 2131362238;
			
			public const int editPersonalDataRelativeLayout = 2131362239;
			
			public const int EditTNameRegFast = 2131361794;
			
			public const int edit_query = 2131362240;
			
			public const int edit_text_id = 2131362241;
			
			public const int electronicNotifButton = 2131362242;
			
			public const int email = 2131362243;
			
			public const int emailEditText = 2131362244;
			
			public const int emailImageView = 2131362245;
			
			public const int emailInputLayout = 2131362246;
			
			public const int emailTitleText = 2131362247;
			
			public const int emergencyLinearLayout = 2131362248;
			
			public const int emergencyMapContentFrameLayout = 2131362249;
			
			public const int emergencySearchAddressLinearLayout = 2131362250;
			
			public const int emergency_container = 2131362251;
			
			public const int emisionDate = 2131362252;
			
			public const int emptyDescriptionTextView = 2131362253;
			
			public const int emptyIcon = 2131362254;
			
			public const int emptyListLinearLayout = 2131362255;
			
			public const int emptySearchLinearLayout = 2131362256;
			
			public const int emptySubtitle = 2131362257;
			
			public const int emptyTitle = 2131362258;
			
			public const int empty_payment_view = 2131362259;
			
			public const int enableGPSButton = 2131362260;
			
			public const int end = 2131362261;
			
			public const int endDateTextView = 2131362262;
			
			public const int end_padder = 2131362263;
			
			public const int enterAlways = 2131362264;
			
			public const int enterAlwaysCollapsed = 2131362265;
			
			public const int errorgenericviewLinearLayout = 2131362271;
			
			public const int errorMessage = 2131362266;
			
			public const int errorMeterReadingTextView = 2131362267;
			
			public const int error_generic_view = 2131362268;
			
			public const int error_payments_fragment = 2131362270;
			
			public const int error_payment_view = 2131362269;
			
			public const int estimateDateTextView = 2131362272;
			
			public const int exampleNumberClient = 2131362273;
			
			public const int exampleNumberClientTextView = 2131362274;
			
			public const int exampleNumberMeasurerTextView = 2131362275;
			
			public const int examplePhoneTextView = 2131362276;
			
			public const int exampleSecondPhoneTextView = 2131362277;
			
			public const int example_number_phone = 2131362278;
			
			public const int exitUntilCollapsed = 2131362279;
			
			public const int expanded_menu = 2131362281;
			
			public const int expand_activities_button = 2131362280;
			
			public const int expirationDate = 2131362282;
			
			public const int failure_button_ir = 2131362283;
			
			public const int fill = 2131362284;
			
			public const int filled = 2131362287;
			
			public const int fill_horizontal = 2131362285;
			
			public const int fill_vertical = 2131362286;
			
			public const int findAddressRelativeLayout = 2131362288;
			
			public const int fingerprint_description = 2131362289;
			
			public const int fingerprint_error = 2131362290;
			
			public const int fingerprint_icon = 2131362291;
			
			public const int fingerprint_subtitle = 2131362292;
			
			public const int firstColumn = 2131362293;
			
			public const int firstName = 2131362294;
			
			public const int firstNameEditText = 2131362295;
			
			public const int firstNameInputLayout = 2131362296;
			
			public const int first_TextView = 2131362297;
			
			public const int @fixed = 2131362298;
			
			public const int flip = 2131362299;
			
			public const int flow = 2131362300;
			
			public const int forever = 2131362301;
			
			public const int formSuscribeUpdateButton = 2131362302;
			
			public const int fourthColumn = 2131362303;
			
			public const int fourth_TextView = 2131362304;
			
			public const int fragment_container_view_tag = 2131362305;
			
			public const int fragment_credit_card = 2131362306;
			
			public const int frameButton = 2131362307;
			
			public const int FUNCTION = 2131361795;
			
			public const int galeryLinearLayout = 2131362308;
			
			public const int ghost_view = 2131362309;
			
			public const int ghost_view_holder = 2131362310;
			
			public const int gone = 2131362315;
			
			public const int googleMapLauncherButton = 2131362316;
			
			public const int googleMapView = 2131362317;
			
			public const int gotogatewaypayButton = 2131362318;
			
			public const int gotopayButton = 2131362319;
			
			public const int goToResumeResponseButton = 2131362311;
			
			public const int goToSumaryButton = 2131362312;
			
			public const int go_to_resume_meter_reading = 2131362313;
			
			public const int go_to_sumary_button = 2131362314;
			
			public const int graph = 2131362320;
			
			public const int graphicBarComponent = 2131362322;
			
			public const int graphicBarRecyclerView = 2131362323;
			
			public const int graph_wrap = 2131362321;
			
			public const int grid = 2131362324;
			
			public const int grouping = 2131362326;
			
			public const int groups = 2131362327;
			
			public const int group_divider = 2131362325;
			
			public const int hardware = 2131362328;
			
			public const int headerLinearLayout = 2131362329;
			
			public const int header_supllies = 2131362330;
			
			public const int header_view = 2131362331;
			
			public const int hide_ime_id = 2131362332;
			
			public const int higConsumptionLinearLayout = 2131362333;
			
			public const int historicalConsumptionArrowRightImageView = 2131362334;
			
			public const int historicalConsumptionGridTitleLayout = 2131362335;
			
			public const int historicalConsumptionImageView = 2131362336;
			
			public const int historicalconsumptionlistRecyclerView = 2131362338;
			
			public const int historicalSmartmeterConsumptionGridTitleLayout = 2131362337;
			
			public const int home = 2131362339;
			
			public const int homeAsUp = 2131362340;
			
			public const int honorRequest = 2131362341;
			
			public const int horizontal = 2131362342;
			
			public const int housePhoneNumber = 2131362343;
			
			public const int housePhoneNumberLayout = 2131362344;
			
			public const int hybrid = 2131362345;
			
			public const int icon = 2131362346;
			
			public const int iconCheck = 2131362347;
			
			public const int iconClock = 2131362348;
			
			public const int iconFailImageView = 2131362349;
			
			public const int iconImageView = 2131362350;
			
			public const int iconInformation = 2131362351;
			
			public const int iconMap = 2131362352;
			
			public const int iconStepFirst = 2131362353;
			
			public const int iconStepFour = 2131362354;
			
			public const int iconStepSecond = 2131362355;
			
			public const int iconStepThirty = 2131362356;
			
			public const int iconSuccesImageView = 2131362357;
			
			public const int iconUser = 2131362358;
			
			public const int icon_group = 2131362359;
			
			public const int icon_only = 2131362360;
			
			public const int id_spinner = 2131362361;
			
			public const int id_spinner_locked = 2131362362;
			
			public const int ifRoom = 2131362363;
			
			public const int ignore = 2131362364;
			
			public const int ignoreRequest = 2131362365;
			
			public const int image = 2131362366;
			
			public const int imageImageView = 2131362367;
			
			public const int imgButtoInfoNumberTicket = 2131362368;
			
			public const int imgChangePasswordCharacters = 2131362369;
			
			public const int imgChangePasswordCharacters2 = 2131362370;
			
			public const int imgChangePasswordCharacters3 = 2131362371;
			
			public const int imgChangePasswordCharacters4 = 2131362372;
			
			public const int imgChangePasswordCharacters5 = 2131362373;
			
			public const int imgCheckInPasswordCharacters = 2131362374;
			
			public const int imgCheckInPasswordCharacters2 = 2131362375;
			
			public const int imgCheckInPasswordCharacters3 = 2131362376;
			
			public const int imgCheckInPasswordCharacters4 = 2131362377;
			
			public const int imgCheckInPasswordCharacters5 = 2131362378;
			
			public const int imgConsumptionIncreaseMonthBefore = 2131362379;
			
			public const int imgConsumptionIncreaseYearBefore = 2131362380;
			
			public const int imgErrorGeneric = 2131362381;
			
			public const int imgHomeConsumptionPreviousDebt = 2131362382;
			
			public const int imgLogoChannelPay = 2131362383;
			
			public const int imgLogoEvvanix = 2131362384;
			
			public const int imgRecoverPasswordCharacters = 2131362385;
			
			public const int imgRecoverPasswordCharacters2 = 2131362386;
			
			public const int imgRecoverPasswordCharacters3 = 2131362387;
			
			public const int imgRecoverPasswordCharacters4 = 2131362388;
			
			public const int imgRecoverPasswordCharacters5 = 2131362389;
			
			public const int imgRegFastPasswordCharacters = 2131362390;
			
			public const int imgRegFastPasswordCharacters2 = 2131362391;
			
			public const int imgRegFastPasswordCharacters3 = 2131362392;
			
			public const int imgRegFastPasswordCharacters4 = 2131362393;
			
			public const int imgRegFastPasswordCharacters5 = 2131362394;
			
			public const int imgResponsePayment = 2131362395;
			
			public const int include2 = 2131362396;
			
			public const int indicator = 2131362397;
			
			public const int info = 2131362398;
			
			public const int infobtn = 2131362406;
			
			public const int infoDebtImageView = 2131362399;
			
			public const int infoInitialFeeImageView = 2131362400;
			
			public const int infoInterestAgreementImageView = 2131362401;
			
			public const int infoMarkerLinearLayout = 2131362402;
			
			public const int infoNumberQuotesImageView = 2131362403;
			
			public const int infoQuotaValueImageView = 2131362404;
			
			public const int infoTotalCreditImageView = 2131362405;
			
			public const int instructionsOneImageView = 2131362407;
			
			public const int instructionsOneTextView = 2131362408;
			
			public const int instructionsThreeImageView = 2131362409;
			
			public const int instructionsThreeLinearLayout = 2131362410;
			
			public const int instructionsThreeTextView = 2131362411;
			
			public const int instructionsTwoImageView = 2131362412;
			
			public const int instructionsTwoTextView = 2131362413;
			
			public const int invisible = 2131362414;
			
			public const int invoice = 2131362415;
			
			public const int invoiceData = 2131362416;
			
			public const int invoiceLinearLayout = 2131362417;
			
			public const int invoiceRecycler = 2131362418;
			
			public const int invoiceSuscribeCardView = 2131362419;
			
			public const int invoiceTabs = 2131362420;
			
			public const int invoiceTitle = 2131362421;
			
			public const int invoiceViewPager = 2131362422;
			
			public const int italic = 2131362423;
			
			public const int item_consumption = 2131362424;
			
			public const int item_contact = 2131362425;
			
			public const int item_emergency = 2131362426;
			
			public const int item_payment = 2131362427;
			
			public const int item_profile = 2131362428;
			
			public const int item_touch_helper_previous_elevation = 2131362429;
			
			public const int jumpToEnd = 2131362430;
			
			public const int jumpToStart = 2131362431;
			
			public const int keyBoardOptionButton = 2131362432;
			
			public const int keyBoardOptionLinearLayout = 2131362433;
			
			public const int labeled = 2131362443;
			
			public const int labelNoTicket = 2131362434;
			
			public const int labelStepFirst = 2131362435;
			
			public const int labelStepFour = 2131362436;
			
			public const int labelStepSecond = 2131362437;
			
			public const int labelStepThirty = 2131362438;
			
			public const int labelValueStepFirst = 2131362439;
			
			public const int labelValueStepFour = 2131362440;
			
			public const int labelValueStepSecond = 2131362441;
			
			public const int labelValueStepThirty = 2131362442;
			
			public const int largeLabel = 2131362444;
			
			public const int lastName = 2131362445;
			
			public const int lastNameEditText = 2131362446;
			
			public const int lastNameInputLayout = 2131362447;
			
			public const int layout = 2131362448;
			
			public const int layoutC = 2131362449;
			
			public const int lblAddDocument = 2131362450;
			
			public const int lblCentralRiskTextView = 2131362451;
			
			public const int lblChangeNewUsername = 2131362452;
			
			public const int lblConsumptionIncreaseMonthBefore = 2131362453;
			
			public const int lblConsumptionIncreaseYearBefore = 2131362454;
			
			public const int lblConsumptionKwhFifth = 2131362455;
			
			public const int lblConsumptionKwhFirst = 2131362456;
			
			public const int lblConsumptionKwhQuarter = 2131362457;
			
			public const int lblConsumptionKwhSecond = 2131362458;
			
			public const int lblConsumptionKwhThird = 2131362459;
			
			public const int lblConsumptionMessageErrorBarGraphic = 2131362460;
			
			public const int lblConsumptionMessageErrorBarGraphicTitle = 2131362461;
			
			public const int lblConsumptionMonth1 = 2131362462;
			
			public const int lblConsumptionMonth10 = 2131362463;
			
			public const int lblConsumptionMonth11 = 2131362464;
			
			public const int lblConsumptionMonth12 = 2131362465;
			
			public const int lblConsumptionMonth13 = 2131362466;
			
			public const int lblConsumptionMonth2 = 2131362467;
			
			public const int lblConsumptionMonth3 = 2131362468;
			
			public const int lblConsumptionMonth4 = 2131362469;
			
			public const int lblConsumptionMonth5 = 2131362470;
			
			public const int lblConsumptionMonth6 = 2131362471;
			
			public const int lblConsumptionMonth7 = 2131362472;
			
			public const int lblConsumptionMonth8 = 2131362473;
			
			public const int lblConsumptionMonth9 = 2131362474;
			
			public const int lblConsumptionMonthFifth = 2131362475;
			
			public const int lblConsumptionMonthFirst = 2131362476;
			
			public const int lblConsumptionMonthQuarter = 2131362477;
			
			public const int lblConsumptionMonthSecond = 2131362478;
			
			public const int lblConsumptionMonthThird = 2131362479;
			
			public const int lblDialogDeleteUser = 2131362480;
			
			public const int lblErrorGenericDescription = 2131362481;
			
			public const int lblErrorGenericTitle = 2131362482;
			
			public const int lblFinishCheckIn = 2131362483;
			
			public const int lblHomeConsumptionAumount = 2131362484;
			
			public const int lblHomeConsumptionBalance = 2131362485;
			
			public const int lblHomeConsumptionDateExpiration = 2131362486;
			
			public const int lblHomeConsumptionDebtInfo = 2131362487;
			
			public const int lblHomeConsumptionMessageErrorDebts = 2131362488;
			
			public const int lblHomeConsumptionNotDebt = 2131362489;
			
			public const int lblHomeConsumptionPeriod = 2131362490;
			
			public const int lblInitialFeeTextView = 2131362491;
			
			public const int lblInterestAgreementTextView = 2131362492;
			
			public const int lblMessageActionDismiss = 2131362493;
			
			public const int lblMessageError = 2131362494;
			
			public const int lblMessageNotConnection = 2131362495;
			
			public const int lblMessageSuccess = 2131362496;
			
			public const int lblMessageWarning = 2131362497;
			
			public const int lblNameActivity = 2131362498;
			
			public const int lblNumberQuotesTextView = 2131362499;
			
			public const int lblPaySelectorTitleAmount = 2131362500;
			
			public const int lblQuotaValueTextView = 2131362501;
			
			public const int lblRecoverPasswordEmail = 2131362502;
			
			public const int lblRecoverUsernameHeader = 2131362503;
			
			public const int lblRecoverUsernameNewUsernameBody = 2131362504;
			
			public const int lblRecoverUsernameNewUsernameHeader = 2131362505;
			
			public const int lblSubtitleFailureAtHome = 2131362506;
			
			public const int lblSupplyAddress = 2131362507;
			
			public const int lblSupplyNumberSupply = 2131362508;
			
			public const int lblTermsTextView = 2131362509;
			
			public const int lblTitleActionDismiss = 2131362510;
			
			public const int lblTitleFailureAtHome = 2131362511;
			
			public const int lblTitleNotConnection = 2131362512;
			
			public const int lblTitleSuccess = 2131362513;
			
			public const int lblTitleWarning = 2131362514;
			
			public const int lblTituloError = 2131362515;
			
			public const int lblTotalCreditTextView = 2131362516;
			
			public const int lblVerify = 2131362517;
			
			public const int left = 2131362518;
			
			public const int lessImageView = 2131362519;
			
			public const int light = 2131362520;
			
			public const int line1 = 2131362521;
			
			public const int line3 = 2131362522;
			
			public const int linear = 2131362527;
			
			public const int linearInvoiceTable = 2131362528;
			
			public const int linearLayCharacteresPass1 = 2131362529;
			
			public const int linearLayCharacteresPass2 = 2131362530;
			
			public const int linearLayCharacteresPass3 = 2131362531;
			
			public const int linearLayCharacteresPass4 = 2131362532;
			
			public const int linearLayCharacteresPass5 = 2131362533;
			
			public const int linearLayDatosPerTitle = 2131362534;
			
			public const int linearLayout1 = 2131362535;
			
			public const int linearLayout2 = 2131362536;
			
			public const int linearLayout3 = 2131362537;
			
			public const int linearLayout4 = 2131362538;
			
			public const int lineCenter = 2131362523;
			
			public const int lineLeft = 2131362524;
			
			public const int lineRight = 2131362525;
			
			public const int line_divider = 2131362526;
			
			public const int listMode = 2131362539;
			
			public const int list_item = 2131362540;
			
			public const int list_state_error_view = 2131362541;
			
			public const int llBtnBack = 2131362542;
			
			public const int llBtnClose = 2131362543;
			
			public const int llBtnDelete = 2131362544;
			
			public const int llBtnLoginBack = 2131362545;
			
			public const int llBtnShare = 2131362546;
			
			public const int llConsumptionBarContainer = 2131362547;
			
			public const int llConsumptionBarGraphic = 2131362548;
			
			public const int llConsumptionBarItem1 = 2131362549;
			
			public const int llConsumptionBarItem10 = 2131362550;
			
			public const int llConsumptionBarItem11 = 2131362551;
			
			public const int llConsumptionBarItem12 = 2131362552;
			
			public const int llConsumptionBarItem13 = 2131362553;
			
			public const int llConsumptionBarItem2 = 2131362554;
			
			public const int llConsumptionBarItem3 = 2131362555;
			
			public const int llConsumptionBarItem4 = 2131362556;
			
			public const int llConsumptionBarItem5 = 2131362557;
			
			public const int llConsumptionBarItem6 = 2131362558;
			
			public const int llConsumptionBarItem7 = 2131362559;
			
			public const int llConsumptionBarItem8 = 2131362560;
			
			public const int llConsumptionBarItem9 = 2131362561;
			
			public const int llConsumptionIncrease = 2131362562;
			
			public const int llConsumptionIncreaseMonthBefore = 2131362563;
			
			public const int llConsumptionIncreaseYearBefore = 2131362564;
			
			public const int llConsumptionInfoLottieBarGraphic = 2131362565;
			
			public const int llConsumptionInfoRetryBarGraphic = 2131362566;
			
			public const int llFilterByRate = 2131362567;
			
			public const int llFpaymentViewListSupply = 2131362568;
			
			public const int llHomeConsumptionBackgroundDebtdetail = 2131362569;
			
			public const int llHomeConsumptionExpRate = 2131362570;
			
			public const int llHomeConsumptionInfoDebtSupply = 2131362571;
			
			public const int llHomeConsumptionInfoLottieDebtSupply = 2131362572;
			
			public const int llHomeConsumptionInfoNotDebtSupply = 2131362573;
			
			public const int llHomeConsumptionInfoRetryDebtSupply = 2131362574;
			
			public const int llLogin = 2131362575;
			
			public const int llMerge = 2131362576;
			
			public const int llNumberInvoice = 2131362577;
			
			public const int llPaySelectorCurrentAmount = 2131362578;
			
			public const int llPublicEmergencyBlackoutBody = 2131362579;
			
			public const int llResponseCase = 2131362580;
			
			public const int llReverse = 2131362581;
			
			public const int llSInvoiceViewListSupply = 2131362582;
			
			public const int loadingLottie = 2131362583;
			
			public const int loadingLottieAnimationView = 2131362584;
			
			public const int loadingRedLinearLayout = 2131362585;
			
			public const int locationEditText = 2131362586;
			
			public const int loginButton = 2131362587;
			
			public const int lottieLoadingPink = 2131362588;
			
			public const int lottie_layer_name = 2131362589;
			
			public const int lottie_loading = 2131362590;
			
			public const int mainContainerLayout = 2131362591;
			
			public const int makeTurnButton = 2131362592;
			
			public const int makeTurnLinearLayout = 2131362593;
			
			public const int manual_search_empty_list_text = 2131362594;
			
			public const int mapContentRelativeLayout = 2131362595;
			
			public const int markerAddressTextView = 2131362596;
			
			public const int markerDetailTextView = 2131362597;
			
			public const int markerTitleTextView = 2131362598;
			
			public const int marker_view = 2131362599;
			
			public const int masked = 2131362600;
			
			public const int materialCheckBox = 2131362601;
			
			public const int measurerLinearLayout = 2131362602;
			
			public const int media_actions = 2131362603;
			
			public const int media_controller_compat_view_tag = 2131362604;
			
			public const int message = 2131362605;
			
			public const int messageTextView = 2131362606;
			
			public const int META = 2131361796;
			
			public const int meterReadingLinearLayout = 2131362607;
			
			public const int meterReadingtScrollView = 2131362608;
			
			public const int meterSerialNumberTextView = 2131362609;
			
			public const int meter_reading_step_container = 2131362610;
			
			public const int middle = 2131362612;
			
			public const int midTableLayout = 2131362611;
			
			public const int mini = 2131362614;
			
			public const int minMaxConsumptionInfoLayout = 2131362613;
			
			public const int moreImageView = 2131362615;
			
			public const int moreTextView = 2131362616;
			
			public const int moreView = 2131362617;
			
			public const int moreViewHPayment = 2131362618;
			
			public const int motion_base = 2131362619;
			
			public const int MounthSpinner = 2131361797;
			
			public const int msHistoricalConsumptionFilter = 2131362620;
			
			public const int mtrl_child_content_container = 2131362621;
			
			public const int mtrl_internal_children_alpha_tag = 2131362622;
			
			public const int multiply = 2131362623;
			
			public const int navigation_header_container = 2131362624;
			
			public const int navigation_menu_consumption = 2131362625;
			
			public const int navigation_menu_contact = 2131362626;
			
			public const int navigation_menu_emergency = 2131362627;
			
			public const int navigation_menu_payment = 2131362628;
			
			public const int navigation_menu_profile = 2131362629;
			
			public const int never = 2131362630;
			
			public const int newPasswordEditText = 2131362631;
			
			public const int newPasswordTextInputLayout = 2131362632;
			
			public const int nextButton = 2131362633;
			
			public const int nit_error_message = 2131362634;
			
			public const int nodata_payments_fragment = 2131362637;
			
			public const int noInfoImg = 2131362635;
			
			public const int noInfoLabel = 2131362636;
			
			public const int none = 2131362638;
			
			public const int normal = 2131362639;
			
			public const int notConfirmButton = 2131362640;
			
			public const int notConnectionLinearLayout = 2131362641;
			
			public const int notConnectionRetryButton = 2131362642;
			
			public const int notGPSRelativeLayout = 2131362643;
			
			public const int notificationBadgeView = 2131362649;
			
			public const int notificationContentLinearLayout = 2131362650;
			
			public const int notificationDescriptionTextView = 2131362651;
			
			public const int notificationIconRelativeLayout = 2131362652;
			
			public const int notificationRecyclerView = 2131362653;
			
			public const int notificationRelativeLayout = 2131362654;
			
			public const int notificationSearchEditText = 2131362655;
			
			public const int notificationSubtitleTextView = 2131362656;
			
			public const int notification_background = 2131362657;
			
			public const int notification_container = 2131362658;
			
			public const int notification_main_column = 2131362659;
			
			public const int notification_main_column_container = 2131362660;
			
			public const int notif_electronic_consent_text_linear_layout = 2131362645;
			
			public const int notif_electronic_consent_text_scrollview = 2131362646;
			
			public const int notif_electronic_consent_text_view_1 = 2131362647;
			
			public const int notif_electronic_consent_text_view_2 = 2131362648;
			
			public const int notSupplyLinearLayout = 2131362644;
			
			public const int NO_DEBUG = 2131361798;
			
			public const int numberCaseTextView = 2131362661;
			
			public const int numberClientEditText = 2131362662;
			
			public const int numberClientLinearLayout = 2131362663;
			
			public const int numberClientTextInputLayout = 2131362664;
			
			public const int numberMeasurerEditText = 2131362665;
			
			public const int numberMeasurerLinearLayout = 2131362666;
			
			public const int numberSupplyAgreementApprovedTextView = 2131362667;
			
			public const int numberSupplyAgreementErrorTextView = 2131362668;
			
			public const int numberSupplyAgreementNotAllowedTextView = 2131362669;
			
			public const int numberSupplyAts = 2131362670;
			
			public const int numberSupplyTextView = 2131362671;
			
			public const int observationEditText = 2131362672;
			
			public const int observationTextInputLayout = 2131362673;
			
			public const int off = 2131362674;
			
			public const int oldDebtTitle = 2131362675;
			
			public const int on = 2131362676;
			
			public const int onboardingImageView = 2131362677;
			
			public const int oneyearagoButton = 2131362678;
			
			public const int openChatbotButton = 2131362679;
			
			public const int openInvoiceCantProcessLayout = 2131362680;
			
			public const int openInvoiceEmptyLayout = 2131362681;
			
			public const int openInvoiceOldDebtLayout = 2131362682;
			
			public const int openInvoiceSubtitle = 2131362683;
			
			public const int openInvoiceTitle = 2131362684;
			
			public const int openInvoiceWebsiteErrorLayout = 2131362685;
			
			public const int optionEnterReadingCardView = 2131362686;
			
			public const int optionHistoricalConsumptionCardView = 2131362687;
			
			public const int optionInvoicesCalendarCardView = 2131362688;
			
			public const int optionPaymentCardView = 2131362689;
			
			public const int optionSOSCardView = 2131362690;
			
			public const int outline = 2131362691;
			
			public const int packed = 2131362692;
			
			public const int parallax = 2131362693;
			
			public const int parent = 2131362694;
			
			public const int parentLayout = 2131362695;
			
			public const int parentLinearLayout = 2131362696;
			
			public const int parentPanel = 2131362697;
			
			public const int parentRelative = 2131362698;
			
			public const int parent_matrix = 2131362699;
			
			public const int passwordConfirmationEditText = 2131362700;
			
			public const int passwordEditText = 2131362701;
			
			public const int path = 2131362702;
			
			public const int pathRelative = 2131362703;
			
			public const int payFeeInSummaryButton = 2131362704;
			
			public const int paymentArrowRightImageView = 2131362708;
			
			public const int paymentButton = 2131362709;
			
			public const int paymentHRecycler = 2131362710;
			
			public const int paymentImageView = 2131362711;
			
			public const int paymentLinearLayout = 2131362712;
			
			public const int paymentListFragment = 2131362713;
			
			public const int paymentmethodImageView = 2131362726;
			
			public const int paymentmethodlistRecyclerView = 2131362728;
			
			public const int paymentmethodTextView = 2131362727;
			
			public const int paymentRelativeLayout = 2131362714;
			
			public const int paymentsBadgeView = 2131362729;
			
			public const int paymentselectionlistRecyclerView = 2131362731;
			
			public const int paymentsIconRelativeLayout = 2131362730;
			
			public const int paymentTabs = 2131362715;
			
			public const int paymentTitle = 2131362716;
			
			public const int paymentViewPager = 2131362717;
			
			public const int payment_detail_address = 2131362718;
			
			public const int payment_detail_icon_direction = 2131362719;
			
			public const int payment_in_progress_summary_button = 2131362720;
			
			public const int payment_in_progress_view = 2131362721;
			
			public const int payment_method_radio_button = 2131362722;
			
			public const int payment_method_view = 2131362723;
			
			public const int payment_terms_check = 2131362724;
			
			public const int payment_update_button = 2131362725;
			
			public const int pay_amount_detail = 2131362705;
			
			public const int pay_success_text = 2131362707;
			
			public const int pay_succes_see_voucher = 2131362706;
			
			public const int peopleButton = 2131362732;
			
			public const int percent = 2131362733;
			
			public const int periodTypeTabLayout = 2131362734;
			
			public const int personregisterButton = 2131362735;
			
			public const int phoneEditText = 2131362736;
			
			public const int phoneIdentificationSpinner = 2131362737;
			
			public const int phoneRegFastspinner = 2131362738;
			
			public const int phone_error_message = 2131362739;
			
			public const int phone_identification_spinner = 2131362740;
			
			public const int photoCircleImageView = 2131362741;
			
			public const int photoImageView = 2131362742;
			
			public const int photoLinearLayout = 2131362743;
			
			public const int photoSurfaceview = 2131362744;
			
			public const int photoTextureView = 2131362746;
			
			public const int photoTextView = 2131362745;
			
			public const int pin = 2131362747;
			
			public const int placeImageView = 2131362748;
			
			public const int position = 2131362749;
			
			public const int postLayout = 2131362750;
			
			public const int privacy_button = 2131362751;
			
			public const int privacy_check = 2131362752;
			
			public const int productsImageView = 2131362753;
			
			public const int productsRelativeLayout = 2131362754;
			
			public const int progress_circular = 2131362755;
			
			public const int progress_horizontal = 2131362756;
			
			public const int punctualPaymentDateTextView = 2131362757;
			
			public const int radio = 2131362758;
			
			public const int radioGroup1 = 2131362759;
			
			public const int rateKeyboadHintTextInputLayout = 2131362760;
			
			public const int rateKeyboardTitleTextView = 2131362761;
			
			public const int rateTitleTextview = 2131362763;
			
			public const int rateTitleTextView = 2131362762;
			
			public const int rateValueTextView = 2131362764;
			
			public const int ratio = 2131362765;
			
			public const int rbtnEmail = 2131362766;
			
			public const int rbtnPhone = 2131362767;
			
			public const int reading = 2131362768;
			
			public const int readingDayTextView = 2131362769;
			
			public const int readingEditText = 2131362770;
			
			public const int readingMount = 2131362771;
			
			public const int readingMountDay = 2131362772;
			
			public const int readingMountDayLayout = 2131362773;
			
			public const int readingMountMonth = 2131362774;
			
			public const int readingMountMonthLayout = 2131362775;
			
			public const int readingMountYear = 2131362776;
			
			public const int readingMountYearLayout = 2131362777;
			
			public const int readingTextView = 2131362778;
			
			public const int reasonEditText = 2131362779;
			
			public const int reasonMaterialSpinner = 2131362780;
			
			public const int receiptArrowRightImageView = 2131362781;
			
			public const int receiptCardView = 2131362782;
			
			public const int receiptImageView = 2131362783;
			
			public const int RecoverUsernameSpinner = 2131361799;
			
			public const int recoveryUserEmailContainer = 2131362784;
			
			public const int recoveryUserPhoneContainer = 2131362785;
			
			public const int recovery_password_container = 2131362786;
			
			public const int rectangles = 2131362787;
			
			public const int recycleradapterviewLinearLayout = 2131362789;
			
			public const int recyclerHistoricalPayment = 2131362788;
			
			public const int referenceEditText = 2131362790;
			
			public const int referenceExampleTextView = 2131362791;
			
			public const int referenceTextInputLayout = 2131362792;
			
			public const int registerButton = 2131362793;
			
			public const int registerButtons = 2131362794;
			
			public const int registerCodeTextInputLayout = 2131362795;
			
			public const int register_cellphone_number = 2131362796;
			
			public const int register_container = 2131362797;
			
			public const int register_data_protection_textview = 2131362798;
			
			public const int register_document_type = 2131362799;
			
			public const int register_document_value = 2131362800;
			
			public const int register_email = 2131362801;
			
			public const int register_finish = 2131362802;
			
			public const int register_first_name = 2131362803;
			
			public const int register_next = 2131362804;
			
			public const int register_password = 2131362805;
			
			public const int register_password_confirmation = 2131362806;
			
			public const int register_password_length_icon = 2131362807;
			
			public const int register_password_length_text = 2131362808;
			
			public const int register_password_lowercase_icon = 2131362809;
			
			public const int register_password_lowercase_text = 2131362810;
			
			public const int register_password_number_icon = 2131362811;
			
			public const int register_password_number_text = 2131362812;
			
			public const int register_password_symbol_icon = 2131362813;
			
			public const int register_password_symbol_text = 2131362814;
			
			public const int register_password_uppercase_icon = 2131362815;
			
			public const int register_password_uppercase_text = 2131362816;
			
			public const int register_protection_data = 2131362817;
			
			public const int register_resend_code = 2131362818;
			
			public const int register_surname = 2131362819;
			
			public const int register_verification_code = 2131362820;
			
			public const int register_verification_text = 2131362821;
			
			public const int RegistrationFastLinearLay = 2131361800;
			
			public const int relativeLayout1 = 2131362822;
			
			public const int RelativeLayout1 = 2131361801;
			
			public const int relativeLayout2 = 2131362823;
			
			public const int RelativeLayout2 = 2131361802;
			
			public const int repeatNewPasswordEditText = 2131362824;
			
			public const int repeatNewPasswordTextInputLayout = 2131362825;
			
			public const int reportButton = 2131362826;
			
			public const int reportLinearLayout = 2131362827;
			
			public const int reportScrollView = 2131362828;
			
			public const int report_drawn = 2131362829;
			
			public const int requestAgreementBackgroundDebt = 2131362830;
			
			public const int requestAgreementBackgroundDetails = 2131362831;
			
			public const int requestBodyLinearLayout = 2131362832;
			
			public const int requestBodyScrollView = 2131362833;
			
			public const int requestInfoAcceptButton = 2131362834;
			
			public const int requestInfoLinearLayout = 2131362835;
			
			public const int resendCodeButton = 2131362836;
			
			public const int responseImageView = 2131362837;
			
			public const int responseMeterReadingImageView = 2131362838;
			
			public const int responseMeterReadingNumberCase = 2131362839;
			
			public const int responseTextView = 2131362840;
			
			public const int restart = 2131362841;
			
			public const int resumeButton = 2131362842;
			
			public const int resumeContentScrollView = 2131362843;
			
			public const int resumeNotAllowedButton = 2131362844;
			
			public const int retryButton = 2131362845;
			
			public const int retryErrorLinearLayout = 2131362846;
			
			public const int retry_button = 2131362847;
			
			public const int reverse = 2131362848;
			
			public const int reverseSawtooth = 2131362849;
			
			public const int right = 2131362850;
			
			public const int right_icon = 2131362851;
			
			public const int right_side = 2131362852;
			
			public const int rlyRegFast = 2131362853;
			
			public const int rowSupplySuscribeSelector = 2131362854;
			
			public const int rvSuscribeViewListSupply = 2131362855;
			
			public const int rvViewListSupply = 2131362856;
			
			public const int satellite = 2131362857;
			
			public const int savePersonalData = 2131362858;
			
			public const int saveSuscribeButton = 2131362859;
			
			public const int save_non_transition_alpha = 2131362860;
			
			public const int save_overlay_view = 2131362861;
			
			public const int sawtooth = 2131362862;
			
			public const int scheduleAppointmentButton = 2131362863;
			
			public const int scheduleAppointmentLinearLayout = 2131362864;
			
			public const int scheduleAppointmentText = 2131362865;
			
			public const int screen = 2131362866;
			
			public const int scroll = 2131362867;
			
			public const int scrollable = 2131362872;
			
			public const int scrollIndicatorDown = 2131362868;
			
			public const int scrollIndicatorUp = 2131362869;
			
			public const int scrollView = 2131362870;
			
			public const int scrollView1 = 2131362871;
			
			public const int searchAddressButton = 2131362873;
			
			public const int searchAddressEditText = 2131362874;
			
			public const int searchAddressRecyclerView = 2131362875;
			
			public const int searchAddressTextInputLayout = 2131362876;
			
			public const int searchAutoCompleteTextView = 2131362877;
			
			public const int searchButton = 2131362878;
			
			public const int searchDateCalendarLinearLayout = 2131362879;
			
			public const int search_badge = 2131362880;
			
			public const int search_bar = 2131362881;
			
			public const int search_button = 2131362882;
			
			public const int search_close_btn = 2131362883;
			
			public const int search_edit_frame = 2131362884;
			
			public const int search_go_btn = 2131362885;
			
			public const int search_mag_icon = 2131362886;
			
			public const int search_plate = 2131362887;
			
			public const int search_src_text = 2131362888;
			
			public const int search_voice_btn = 2131362889;
			
			public const int secondColumn = 2131362890;
			
			public const int secondLastName = 2131362891;
			
			public const int secondName = 2131362892;
			
			public const int secondPhoneEditText = 2131362893;
			
			public const int secondresumeButton = 2131362895;
			
			public const int second_TextView = 2131362894;
			
			public const int selected = 2131362897;
			
			public const int selectedItemCheckbok = 2131362898;
			
			public const int selectedItemRadioButton = 2131362899;
			
			public const int selectorchannelpayLinearLayout = 2131362900;
			
			public const int select_dialog_listview = 2131362896;
			
			public const int sendReadingButton = 2131362901;
			
			public const int serviceDescription = 2131362902;
			
			public const int shadowView = 2131362903;
			
			public const int shareLinearLayout = 2131362904;
			
			public const int SHIFT = 2131361803;
			
			public const int shortcut = 2131362905;
			
			public const int showCustom = 2131362906;
			
			public const int showHome = 2131362907;
			
			public const int showInvalidTextView = 2131362908;
			
			public const int showTitle = 2131362909;
			
			public const int SHOW_ALL = 2131361804;
			
			public const int SHOW_PATH = 2131361805;
			
			public const int SHOW_PROGRESS = 2131361806;
			
			public const int sin = 2131362910;
			
			public const int slide_over = 2131362911;
			
			public const int smallLabel = 2131362912;
			
			public const int smartMeterParentLayout = 2131362913;
			
			public const int snackbar_action = 2131362914;
			
			public const int snackbar_text = 2131362915;
			
			public const int snap = 2131362916;
			
			public const int snapMargins = 2131362917;
			
			public const int software = 2131362918;
			
			public const int sosArrowRightImageView = 2131362919;
			
			public const int sosImageView = 2131362920;
			
			public const int spacer = 2131362924;
			
			public const int space_available_card = 2131362923;
			
			public const int spDocumentCountry = 2131362921;
			
			public const int spDocumentType = 2131362922;
			
			public const int special_effects_controller_view_tag = 2131362925;
			
			public const int spinnerEditDocument = 2131362926;
			
			public const int spline = 2131362927;
			
			public const int split_action_bar = 2131362928;
			
			public const int spread = 2131362929;
			
			public const int spread_inside = 2131362930;
			
			public const int square = 2131362931;
			
			public const int src_atop = 2131362932;
			
			public const int src_in = 2131362933;
			
			public const int src_over = 2131362934;
			
			public const int standard = 2131362935;
			
			public const int start = 2131362936;
			
			public const int startButton = 2131362937;
			
			public const int startDateTextView = 2131362938;
			
			public const int startHorizontal = 2131362939;
			
			public const int startVertical = 2131362940;
			
			public const int stateErrorLayout = 2131362941;
			
			public const int stateLoadingLayout = 2131362942;
			
			public const int state_no_cases_resume_button = 2131362943;
			
			public const int staticLayout = 2131362944;
			
			public const int staticPostLayout = 2131362945;
			
			public const int statusCasesImageView = 2131362946;
			
			public const int statusCasesRelativeLayout = 2131362947;
			
			public const int status_bar_latest_event_content = 2131362948;
			
			public const int stepProgressBar = 2131362949;
			
			public const int stepTextView = 2131362950;
			
			public const int stepViewPager = 2131362951;
			
			public const int stop = 2131362952;
			
			public const int streetLightingActionButton = 2131362953;
			
			public const int streetLightingDescriptionText = 2131362954;
			
			public const int streetLightingLinearLayout = 2131362955;
			
			public const int streetLightingSubtitleText = 2131362956;
			
			public const int street_lighting_container = 2131362957;
			
			public const int stretch = 2131362958;
			
			public const int submenuarrow = 2131362960;
			
			public const int submit_area = 2131362961;
			
			public const int subTitleTextView = 2131362959;
			
			public const int subtitleTextView = 2131362962;
			
			public const int subtitle_text = 2131362963;
			
			public const int successfulIcon = 2131362965;
			
			public const int successfulLayout = 2131362966;
			
			public const int successfulTitle = 2131362967;
			
			public const int success_payment_view = 2131362964;
			
			public const int summaryAgreementLinearLayout = 2131362968;
			
			public const int suppliesFilterEditText = 2131362969;
			
			public const int suppliesListRecyclerView = 2131362970;
			
			public const int suppliesSubtitleTextView = 2131362971;
			
			public const int supplyClientNumberTextView = 2131362972;
			
			public const int supplyInfoAgreementApproved = 2131362973;
			
			public const int supplyInfoCadView = 2131362974;
			
			public const int supplyInfoCardView = 2131362975;
			
			public const int supplyInfoRelativeLayout = 2131362976;
			
			public const int supplyUserAddressTextView = 2131362977;
			
			public const int supplyUserNameTextView = 2131362978;
			
			public const int supply_item_address = 2131362979;
			
			public const int supply_item_button_select = 2131362980;
			
			public const int supply_item_city = 2131362981;
			
			public const int supply_item_client_number = 2131362982;
			
			public const int suscribeBodyText = 2131362983;
			
			public const int suscribeCheckBox = 2131362984;
			
			public const int suspensionDateTextView = 2131362985;
			
			public const int SYM = 2131361807;
			
			public const int tabMode = 2131362986;
			
			public const int tag_accessibility_actions = 2131362987;
			
			public const int tag_accessibility_clickable_spans = 2131362988;
			
			public const int tag_accessibility_heading = 2131362989;
			
			public const int tag_accessibility_pane_title = 2131362990;
			
			public const int tag_on_apply_window_listener = 2131362991;
			
			public const int tag_on_receive_content_listener = 2131362992;
			
			public const int tag_on_receive_content_mime_types = 2131362993;
			
			public const int tag_screen_reader_focusable = 2131362994;
			
			public const int tag_state_description = 2131362995;
			
			public const int tag_transition_group = 2131362996;
			
			public const int tag_unhandled_key_event_manager = 2131362997;
			
			public const int tag_unhandled_key_listeners = 2131362998;
			
			public const int tag_window_insets_animation_callback = 2131362999;
			
			public const int takePhotoButton = 2131363000;
			
			public const int tapInfoImageView = 2131363001;
			
			public const int tapInfoLayout = 2131363002;
			
			public const int tapInfoTextView = 2131363003;
			
			public const int termsAndConditionsButton = 2131363004;
			
			public const int termsAndConditionsUpdateButton = 2131363005;
			
			public const int termsConditionDesc1TextView = 2131363006;
			
			public const int termsConditionDesc2TextView = 2131363007;
			
			public const int termsConditionDesc3TextView = 2131363008;
			
			public const int termsConditionDesc4TextView = 2131363009;
			
			public const int termsConditionDesc5TextView = 2131363010;
			
			public const int termsConditionSubtitle1TextView = 2131363011;
			
			public const int termsConditionSubtitle2TextView = 2131363012;
			
			public const int termsConditionSubtitle3TextView = 2131363013;
			
			public const int termsConditionSubtitle4TextView = 2131363014;
			
			public const int termsConditionSubtitle5TextView = 2131363015;
			
			public const int termsConditionTitleTextView = 2131363016;
			
			public const int terms_and_condition_button = 2131363017;
			
			public const int terms_and_condition_check = 2131363018;
			
			public const int terrain = 2131363019;
			
			public const int text = 2131363020;
			
			public const int text2 = 2131363021;
			
			public const int textAgreeTextView = 2131363022;
			
			public const int textComplemento = 2131363023;
			
			public const int textDisagreementTextView = 2131363024;
			
			public const int textDownloadInvoice = 2131363025;
			
			public const int textImageContainer = 2131363026;
			
			public const int textInputLayout4 = 2131363027;
			
			public const int textInputLayout5 = 2131363028;
			
			public const int textInputLayout7 = 2131363029;
			
			public const int textInputLayout8 = 2131363030;
			
			public const int textinput_counter = 2131363044;
			
			public const int textinput_error = 2131363045;
			
			public const int textinput_helper_text = 2131363046;
			
			public const int textLink = 2131363031;
			
			public const int textRegFastPersonalData = 2131363032;
			
			public const int textShareInvoice = 2131363033;
			
			public const int textSpacerNoButtons = 2131363034;
			
			public const int textSpacerNoTitle = 2131363035;
			
			public const int textStart = 2131363036;
			
			public const int textView01 = 2131363037;
			
			public const int textView1 = 2131363038;
			
			public const int textView2 = 2131363039;
			
			public const int textView3 = 2131363040;
			
			public const int textView4 = 2131363041;
			
			public const int textView6 = 2131363042;
			
			public const int text_input_password_toggle = 2131363043;
			
			public const int thirdColumn = 2131363047;
			
			public const int third_TextView = 2131363048;
			
			public const int tilChangeNewUsername = 2131363049;
			
			public const int tilChangePasswordAncient = 2131363050;
			
			public const int tilChangePasswordConfirm = 2131363051;
			
			public const int tilChangePasswordNew = 2131363052;
			
			public const int tilCheckInDNI = 2131363053;
			
			public const int tilCheckInDni = 2131363054;
			
			public const int tilCheckInDniB2B = 2131363055;
			
			public const int tilCheckInDniB2C = 2131363056;
			
			public const int tilCheckInDniLocked = 2131363057;
			
			public const int tilCheckInEmail = 2131363058;
			
			public const int tilCheckInEmailLocked = 2131363059;
			
			public const int tilCheckInFirstName = 2131363060;
			
			public const int tilCheckInFirstNameLocked = 2131363061;
			
			public const int tilCheckInFirstSurname = 2131363062;
			
			public const int tilCheckInFirstSurnameLocked = 2131363063;
			
			public const int tilCheckInPassword = 2131363064;
			
			public const int tilCheckInPhone = 2131363065;
			
			public const int tilCheckInPhoneLocked = 2131363066;
			
			public const int tilCheckInReenterPassword = 2131363067;
			
			public const int tilCheckInSecondSurname = 2131363068;
			
			public const int tilDni = 2131363069;
			
			public const int tilDniLocked = 2131363070;
			
			public const int tilEditEmail = 2131363071;
			
			public const int tilEditFirstName = 2131363072;
			
			public const int tilEditFirstSurname = 2131363073;
			
			public const int tilEditPhone = 2131363074;
			
			public const int tileEmergencyBlackoutReason = 2131363096;
			
			public const int tilLastNameRegFast = 2131363075;
			
			public const int tilLoginPassword = 2131363076;
			
			public const int tilLoginUser = 2131363077;
			
			public const int tilMergePassword = 2131363078;
			
			public const int tilNameRegFast = 2131363079;
			
			public const int tilNewDocument = 2131363080;
			
			public const int tilRecoverCode = 2131363081;
			
			public const int tilRecoverConfirmNewPassword = 2131363082;
			
			public const int tilRecoverNewPassword = 2131363083;
			
			public const int tilRecoverUsernameDni = 2131363084;
			
			public const int tilRecoverUsernameNewUsername = 2131363085;
			
			public const int tilRecoverUsernameNewUsernameCode = 2131363086;
			
			public const int tilRegFastIdentif = 2131363087;
			
			public const int tilRegFastPassword1 = 2131363088;
			
			public const int tilRegFastPasswordConfirm = 2131363089;
			
			public const int tilRegFastPhone = 2131363090;
			
			public const int tilRegistFastEmail = 2131363091;
			
			public const int tilReversePassword = 2131363092;
			
			public const int tilUserEmail = 2131363093;
			
			public const int tilUsername = 2131363094;
			
			public const int tilVerifyResetCode = 2131363095;
			
			public const int time = 2131363097;
			
			public const int title = 2131363098;
			
			public const int titleAgreementNotAllowedTextView = 2131363099;
			
			public const int titleBodyResponseTextView = 2131363100;
			
			public const int titleComentaryContactForm = 2131363101;
			
			public const int titleDividerNoCustom = 2131363102;
			
			public const int titleExceptionTextView = 2131363103;
			
			public const int titleHeaderResponseLinearLayout = 2131363104;
			
			public const int titleHeaderResponseTextView = 2131363105;
			
			public const int titleTextView = 2131363106;
			
			public const int title_template = 2131363107;
			
			public const int toggle = 2131363108;
			
			public const int toolbar = 2131363109;
			
			public const int toolbar_layout = 2131363110;
			
			public const int top = 2131363111;
			
			public const int topImageView = 2131363112;
			
			public const int topInfoLayout = 2131363113;
			
			public const int topPanel = 2131363114;
			
			public const int totalAmount = 2131363115;
			
			public const int totalamounttopayTextView = 2131363121;
			
			public const int totalConsumptionTextTextView = 2131363116;
			
			public const int totalConsumptionValueTextView = 2131363117;
			
			public const int totalDebtTextView = 2131363118;
			
			public const int totalDocumentToPayTextView = 2131363119;
			
			public const int totalPaymentRelativeLayout = 2131363120;
			
			public const int touch_outside = 2131363122;
			
			public const int transitionToEnd = 2131363123;
			
			public const int transitionToStart = 2131363124;
			
			public const int transition_current_scene = 2131363125;
			
			public const int transition_layout_save = 2131363126;
			
			public const int transition_position = 2131363127;
			
			public const int transition_scene_layoutid_cache = 2131363128;
			
			public const int transition_transform = 2131363129;
			
			public const int triangle = 2131363130;
			
			public const int txtAccionSuscribe = 2131363131;
			
			public const int txtBottomModal = 2131363132;
			
			public const int txtCedula = 2131363133;
			
			public const int txtCedulaRegFast = 2131363134;
			
			public const int txtChangePasswordAncient = 2131363135;
			
			public const int txtChangePasswordCharacters = 2131363136;
			
			public const int txtChangePasswordCharacters2 = 2131363137;
			
			public const int txtChangePasswordCharacters3 = 2131363138;
			
			public const int txtChangePasswordCharacters4 = 2131363139;
			
			public const int txtChangePasswordCharacters5 = 2131363140;
			
			public const int txtChangePasswordConfirm = 2131363141;
			
			public const int txtChangePasswordNew = 2131363142;
			
			public const int txtChangeUsernameNewUsername = 2131363143;
			
			public const int txtCheckInDni = 2131363144;
			
			public const int txtCheckInDniB2B = 2131363145;
			
			public const int txtCheckInDniB2B2 = 2131363146;
			
			public const int txtCheckInDniB2C = 2131363147;
			
			public const int txtCheckInDniLocked = 2131363148;
			
			public const int txtCheckInEmail = 2131363149;
			
			public const int txtCheckInEmailLocked = 2131363150;
			
			public const int txtCheckInFirstName = 2131363151;
			
			public const int txtCheckInFirstNameLocked = 2131363152;
			
			public const int txtCheckInFirstSurname = 2131363153;
			
			public const int txtCheckInFirstSurnameLocked = 2131363154;
			
			public const int txtCheckInPassword = 2131363155;
			
			public const int txtCheckInPasswordCharacters = 2131363156;
			
			public const int txtCheckInPasswordCharacters2 = 2131363157;
			
			public const int txtCheckInPasswordCharacters3 = 2131363158;
			
			public const int txtCheckInPasswordCharacters4 = 2131363159;
			
			public const int txtCheckInPasswordCharacters5 = 2131363160;
			
			public const int txtCheckInPhone = 2131363161;
			
			public const int txtCheckInPhoneLocked = 2131363162;
			
			public const int txtCheckInReenterPassword = 2131363163;
			
			public const int txtCheckInSecondSurname = 2131363164;
			
			public const int txtDni = 2131363165;
			
			public const int txtDniLocked = 2131363166;
			
			public const int txtEditEmail = 2131363167;
			
			public const int txtEditFirstName = 2131363168;
			
			public const int txtEditFirstSurname = 2131363169;
			
			public const int txtEditNumberDocument = 2131363170;
			
			public const int txtEditPhone = 2131363171;
			
			public const int txtEditUsername = 2131363172;
			
			public const int txtHyphen = 2131363173;
			
			public const int txtLastNameRegFast = 2131363174;
			
			public const int txtLoginPassword = 2131363175;
			
			public const int txtLoginUser = 2131363176;
			
			public const int txtMergePassword = 2131363177;
			
			public const int txtNewDocument = 2131363178;
			
			public const int txtRecoverPassMail = 2131363179;
			
			public const int txtRecoverPasswordCharacters = 2131363180;
			
			public const int txtRecoverPasswordCharacters2 = 2131363181;
			
			public const int txtRecoverPasswordCharacters3 = 2131363182;
			
			public const int txtRecoverPasswordCharacters4 = 2131363183;
			
			public const int txtRecoverPasswordCharacters5 = 2131363184;
			
			public const int txtRecoverPasswordCode = 2131363185;
			
			public const int txtRecoverPasswordConfirmNewPassword = 2131363186;
			
			public const int txtRecoverPasswordNewPassword = 2131363187;
			
			public const int txtRecoverUserEmail = 2131363188;
			
			public const int txtRecoverUsernameDni = 2131363190;
			
			public const int txtRecoverUsernameNewUsername = 2131363191;
			
			public const int txtRecoverUsernameNewUsernameCode = 2131363192;
			
			public const int txtRecoverUserPhone = 2131363189;
			
			public const int txtRegFastPassword1 = 2131363193;
			
			public const int txtRegFastPasswordCharacters1 = 2131363194;
			
			public const int txtRegFastPasswordCharacters2 = 2131363195;
			
			public const int txtRegFastPasswordCharacters3 = 2131363196;
			
			public const int txtRegFastPasswordCharacters4 = 2131363197;
			
			public const int txtRegFastPasswordCharacters5 = 2131363198;
			
			public const int txtRegFastPasswordConfirm = 2131363199;
			
			public const int txtRegFastPhone = 2131363200;
			
			public const int txtRegistFastEmail = 2131363201;
			
			public const int txtReversePassword = 2131363202;
			
			public const int txtReverseUser = 2131363203;
			
			public const int txtUsername = 2131363204;
			
			public const int txtVerifyCode = 2131363205;
			
			public const int typeDocumentMaterialSpinner = 2131363206;
			
			public const int typeReportMaterialSpinner = 2131363207;
			
			public const int type_document_detail = 2131363208;
			
			public const int @unchecked = 2131363209;
			
			public const int understood = 2131363210;
			
			public const int understoodButton = 2131363211;
			
			public const int uniform = 2131363212;
			
			public const int unlabeled = 2131363213;
			
			public const int up = 2131363214;
			
			public const int useLogo = 2131363215;
			
			public const int userIdentificationCol = 2131363216;
			
			public const int user_identification_spinner = 2131363217;
			
			public const int user_identification_spinnerB2B = 2131363218;
			
			public const int user_identification_spinnerB2C = 2131363219;
			
			public const int user_identification_spinner_locked = 2131363220;
			
			public const int uuidroot = 2131363221;
			
			public const int vConsumptionBarGraphic1 = 2131363222;
			
			public const int vConsumptionBarGraphic10 = 2131363223;
			
			public const int vConsumptionBarGraphic11 = 2131363224;
			
			public const int vConsumptionBarGraphic12 = 2131363225;
			
			public const int vConsumptionBarGraphic13 = 2131363226;
			
			public const int vConsumptionBarGraphic2 = 2131363227;
			
			public const int vConsumptionBarGraphic3 = 2131363228;
			
			public const int vConsumptionBarGraphic4 = 2131363229;
			
			public const int vConsumptionBarGraphic5 = 2131363230;
			
			public const int vConsumptionBarGraphic6 = 2131363231;
			
			public const int vConsumptionBarGraphic7 = 2131363232;
			
			public const int vConsumptionBarGraphic8 = 2131363233;
			
			public const int vConsumptionBarGraphic9 = 2131363234;
			
			public const int vConsumptionBarGraphicFifth = 2131363235;
			
			public const int vConsumptionBarGraphicFirst = 2131363236;
			
			public const int vConsumptionBarGraphicQuarter = 2131363237;
			
			public const int vConsumptionBarGraphicSecond = 2131363238;
			
			public const int vConsumptionBarGraphicThird = 2131363239;
			
			public const int verificationCodeEditText = 2131363240;
			
			public const int verificationCodeTextInputLayout = 2131363241;
			
			public const int vertical = 2131363242;
			
			public const int viewBottomLinearLayout = 2131363243;
			
			public const int viewDivideTableInvoice = 2131363244;
			
			public const int viewDivideTablePayment = 2131363245;
			
			public const int viewFormVirtualInvoiceLinearLayout = 2131363246;
			
			public const int viewStateActionButton = 2131363247;
			
			public const int viewStateComponent = 2131363248;
			
			public const int viewStateComponentContainerLayout = 2131363249;
			
			public const int viewSuccesResponseLinearLayout = 2131363250;
			
			public const int viewTermsAndConditionToAffiliateLinearLayout = 2131363251;
			
			public const int view_offset_helper = 2131363252;
			
			public const int view_tree_lifecycle_owner = 2131363253;
			
			public const int view_tree_on_back_pressed_dispatcher_owner = 2131363254;

			public const int view_tree_saved_state_registry_owner = 2131363255;

			public const int view_tree_view_model_store_owner = 2131363256;

			public const int virtualInvoiceRelativeLayout = 2131363257;

			public const int visible = 2131363258;

			public const int visible_removing_fragment_view_tag = 2131363259;

			public const int websiteErrorBackBtn = 2131363262;

			public const int webView = 2131363260;

			public const int webviewdecription = 2131363263;

			public const int webViewPaymentGateway = 2131363261;

			public const int wide = 2131363264;

			public const int withoutdataforthisyeargraphLinearLayout = 2131363266;

			public const int withoutdataforthisyearlistLinearLayout = 2131363267;

			public const int withText = 2131363265;

			public const int wrap = 2131363268;

			public const int wrap_content = 2131363269;

			public const int zoom = 2131363270;
		}
	}
}
#pragma warning restore 1591
