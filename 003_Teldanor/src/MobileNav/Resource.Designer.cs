#pragma warning disable 1591

namespace Teldanor.MobileNav {
	
	
	/// <summary>Auto-generated class; do not change manually</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public Resource() {
		}
		
		public class Array {
			
			public const int maptype_array = 2130771968;

			static Array() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public class Attribute {
			
			public const int cameraBearing = 2130837504;

			public const int cameraTargetLat = 2130837505;

			public const int cameraTargetLng = 2130837506;

			public const int cameraTilt = 2130837507;

			public const int cameraZoom = 2130837508;

			public const int mapType = 2130837509;

			public const int uiCompass = 2130837510;

			public const int uiRotateGestures = 2130837511;

			public const int uiScrollGestures = 2130837512;

			public const int uiTiltGestures = 2130837513;

			public const int uiZoomControls = 2130837514;

			public const int uiZoomGestures = 2130837515;

			public const int useViewLifecycle = 2130837516;

			public const int zOrderOnTop = 2130837517;
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			public const int common_action_bar_splitter = 2130903040;

			public const int common_signin_btn_dark_text_default = 2130903041;

			public const int common_signin_btn_dark_text_disabled = 2130903042;

			public const int common_signin_btn_dark_text_focused = 2130903043;

			public const int common_signin_btn_dark_text_pressed = 2130903044;

			public const int common_signin_btn_default_background = 2130903045;

			public const int common_signin_btn_light_text_default = 2130903046;

			public const int common_signin_btn_light_text_disabled = 2130903047;

			public const int common_signin_btn_light_text_focused = 2130903048;

			public const int common_signin_btn_light_text_pressed = 2130903049;

			public const int common_signin_btn_text_dark = 2130903050;

			public const int common_signin_btn_text_light = 2130903051;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			public const int addRouteOff = 2130968576;

			public const int addRouteOn = 2130968577;

			public const int AddRoutePointState = 2130968578;

			public const int ais2 = 2130968579;

			public const int ais2Off = 2130968580;

			public const int ais2On = 2130968581;

			public const int AisInfo = 2130968582;

			public const int aisInfoOff = 2130968583;

			public const int aisInfoOn = 2130968584;

			public const int aisOff = 2130968585;

			public const int aisOn = 2130968586;

			public const int AisState = 2130968587;

			public const int aisTarget4 = 2130968588;

			public const int aisTargetHeading = 2130968589;

			public const int anchorPort = 2130968590;

			public const int anchorPortIcon = 2130968591;

			public const int anchorPortIconOn = 2130968592;

			public const int AnchorState = 2130968593;

			public const int arrowDown = 2130968594;

			public const int arrowRight = 2130968595;

			public const int arrowUp = 2130968596;

			public const int backgroundRasterMobile = 2130968597;

			public const int backgroundRasters = 2130968598;

			public const int BackState = 2130968599;

			public const int backToMapOff = 2130968600;

			public const int backToMapOn = 2130968601;

			public const int basketOff = 2130968602;

			public const int basketOn = 2130968603;

			public const int brightnessAverageOff = 2130968604;

			public const int brightnessAverageOn = 2130968605;

			public const int BrightnessAverageState = 2130968606;

			public const int brightnessStrongOff = 2130968607;

			public const int brightnessStrongOn = 2130968608;

			public const int BrightnessStrongState = 2130968609;

			public const int brightnessWeakOff = 2130968610;

			public const int brightnessWeakOn = 2130968611;

			public const int BrightnessWeakState = 2130968612;

			public const int buyIcon = 2130968613;

			public const int cartOff = 2130968614;

			public const int cartOn = 2130968615;

			public const int Center = 2130968616;

			public const int CenterButton = 2130968617;

			public const int CenterOff = 2130968618;

			public const int CenterOn = 2130968619;

			public const int Chart = 2130968620;

			public const int ChartButton = 2130968621;

			public const int chartImg = 2130968622;

			public const int chartImg1 = 2130968623;

			public const int chartImg10 = 2130968624;

			public const int chartImg11 = 2130968625;

			public const int chartImg12 = 2130968626;

			public const int chartImg13 = 2130968627;

			public const int chartImg14 = 2130968628;

			public const int chartImg15 = 2130968629;

			public const int chartImg2 = 2130968630;

			public const int chartImg3 = 2130968631;

			public const int chartImg4 = 2130968632;

			public const int chartImg5 = 2130968633;

			public const int chartImg6 = 2130968634;

			public const int chartImg7 = 2130968635;

			public const int chartImg8 = 2130968636;

			public const int chartImg9 = 2130968637;

			public const int ChartOff = 2130968638;

			public const int ChartOn = 2130968639;

			public const int ChartState = 2130968640;

			public const int clearRouteOff = 2130968641;

			public const int clearRouteOn = 2130968642;

			public const int clearRouteState = 2130968643;

			public const int close = 2130968644;

			public const int common_signin_btn_icon_dark = 2130968645;

			public const int common_signin_btn_icon_disabled_dark = 2130968646;

			public const int common_signin_btn_icon_disabled_focus_dark = 2130968647;

			public const int common_signin_btn_icon_disabled_focus_light = 2130968648;

			public const int common_signin_btn_icon_disabled_light = 2130968649;

			public const int common_signin_btn_icon_focus_dark = 2130968650;

			public const int common_signin_btn_icon_focus_light = 2130968651;

			public const int common_signin_btn_icon_light = 2130968652;

			public const int common_signin_btn_icon_normal_dark = 2130968653;

			public const int common_signin_btn_icon_normal_light = 2130968654;

			public const int common_signin_btn_icon_pressed_dark = 2130968655;

			public const int common_signin_btn_icon_pressed_light = 2130968656;

			public const int common_signin_btn_text_dark = 2130968657;

			public const int common_signin_btn_text_disabled_dark = 2130968658;

			public const int common_signin_btn_text_disabled_focus_dark = 2130968659;

			public const int common_signin_btn_text_disabled_focus_light = 2130968660;

			public const int common_signin_btn_text_disabled_light = 2130968661;

			public const int common_signin_btn_text_focus_dark = 2130968662;

			public const int common_signin_btn_text_focus_light = 2130968663;

			public const int common_signin_btn_text_light = 2130968664;

			public const int common_signin_btn_text_normal_dark = 2130968665;

			public const int common_signin_btn_text_normal_light = 2130968666;

			public const int common_signin_btn_text_pressed_dark = 2130968667;

			public const int common_signin_btn_text_pressed_light = 2130968668;

			public const int Compass = 2130968669;

			public const int Compass2 = 2130968670;

			public const int CompassArrow = 2130968671;

			public const int CompassBackground = 2130968672;

			public const int CompassBackground2 = 2130968673;

			public const int CompassNU = 2130968674;

			public const int compassOff = 2130968675;

			public const int compassOn = 2130968676;

			public const int completed = 2130968677;

			public const int cross1 = 2130968678;

			public const int cross2 = 2130968679;

			public const int dashboard = 2130968680;

			public const int dashboardOff = 2130968681;

			public const int dashboardOn = 2130968682;

			public const int DayOff = 2130968683;

			public const int DayOn = 2130968684;

			public const int DayState = 2130968685;

			public const int deleteRouteOff = 2130968686;

			public const int deleteRouteOn = 2130968687;

			public const int deleteRoutePointOff = 2130968688;

			public const int deleteRoutePointOn = 2130968689;

			public const int deleteRoutePointState = 2130968690;

			public const int deleteRouteState = 2130968691;

			public const int downloaded = 2130968692;

			public const int downloadIcon = 2130968693;

			public const int downloading = 2130968694;

			public const int downloadOff = 2130968695;

			public const int downloadOn = 2130968696;

			public const int earthIcon = 2130968697;

			public const int editRouteOff = 2130968698;

			public const int editRouteOn = 2130968699;

			public const int editRouteState = 2130968700;

			public const int emailReservation = 2130968701;

			public const int english_channel = 2130968702;

			public const int failed = 2130968703;

			public const int fr_ray_sur_saone = 2130968704;

			public const int friese_meren = 2130968705;

			public const int gearOff = 2130968706;

			public const int gearOn = 2130968707;

			public const int globeOff = 2130968708;

			public const int globeOn = 2130968709;

			public const int GlobeState = 2130968710;

			public const int GMIcon = 2130968711;

			public const int GMIconOff = 2130968712;

			public const int GMIconOn = 2130968713;

			public const int googleMapsIcon = 2130968714;

			public const int GpsConnectedWifiState = 2130968715;

			public const int GpsLoadingState = 2130968716;

			public const int GpsLoadingWifiState = 2130968717;

			public const int GpsNoState = 2130968718;

			public const int GpsSignalOff = 2130968719;

			public const int GpsSignalOn = 2130968720;

			public const int GpsWifiYesState = 2130968721;

			public const int GpsYesState = 2130968722;

			public const int hoofdvaarwegen_nl = 2130968723;

			public const int ic_plusone_medium_off_client = 2130968724;

			public const int ic_plusone_small_off_client = 2130968725;

			public const int ic_plusone_standard_off_client = 2130968726;

			public const int ic_plusone_tall_off_client = 2130968727;

			public const int Icon = 2130968728;

			public const int ijsselmeer_en_randmeren = 2130968729;

			public const int info = 2130968730;

			public const int kaartzone_22___rijn_tot_iffezheim = 2130968731;

			public const int kaartzone_23___neckar_bis_plochingen = 2130968732;

			public const int kaartzone_28___boven_rijn = 2130968733;

			public const int kaartzone_30___main = 2130968734;

			public const int kaartzone_31___md_kanal_en_donau = 2130968735;

			public const int kaartzone_33___donau_oostenrijk = 2130968736;

			public const int kaartzone_34___mosel_und_saar = 2130968737;

			public const int kaartzone_40___n_nl = 2130968738;

			public const int kaartzone_41___w_nl = 2130968739;

			public const int kaartzone_42___z_nl = 2130968740;

			public const int kaartzone_43___o_nl = 2130968741;

			public const int kaartzone_44___w_be = 2130968742;

			public const int kaartzone_45___o_be = 2130968743;

			public const int kaartzone_46___n_fr = 2130968744;

			public const int latLon = 2130968745;

			public const int latLonOff = 2130968746;

			public const int latLonOn = 2130968747;

			public const int localGoogleToggle = 2130968748;

			public const int localGoogleToggleOffOn = 2130968749;

			public const int localGoogleToggleOffOnState = 2130968750;

			public const int localGoogleToggleOnOff = 2130968751;

			public const int localGoogleToggleOnOffState = 2130968752;

			public const int logo = 2130968753;

			public const int MapMarker = 2130968754;

			public const int MapMarkerOff = 2130968755;

			public const int MapMarkerOn = 2130968756;

			public const int menu = 2130968757;

			public const int menuOff = 2130968758;

			public const int menuOn = 2130968759;

			public const int MenuState = 2130968760;

			public const int Monitor = 2130968761;

			public const int MonitorButton = 2130968762;

			public const int MonitorOff = 2130968763;

			public const int MonitorOn = 2130968764;

			public const int monitorShipOff = 2130968765;

			public const int monitorShipOn = 2130968766;

			public const int MonitorState = 2130968767;

			public const int Move = 2130968768;

			public const int MoveOff = 2130968769;

			public const int MoveOn = 2130968770;

			public const int NavigateState = 2130968771;

			public const int NightOff = 2130968772;

			public const int NightOn = 2130968773;

			public const int nightState = 2130968774;

			public const int nl_kust = 2130968775;

			public const int NoImageAvailable = 2130968776;

			public const int one = 2130968777;

			public const int oneOff = 2130968778;

			public const int oneOn = 2130968779;

			public const int openRouteOff = 2130968780;

			public const int openRouteOn = 2130968781;

			public const int OpenRouteState = 2130968782;

			public const int paidicon = 2130968783;

			public const int TeldanorLogoWV = 2130968784;

			public const int placesTabButtonOff = 2130968785;

			public const int placesTabButtonOn = 2130968786;

			public const int purchaseOff = 2130968787;

			public const int purchaseOn = 2130968788;

			public const int questionmark = 2130968789;

			public const int receiveGPSLoading = 2130968790;

			public const int receiveGPSLoadingOn = 2130968791;

			public const int receiveGpsNoOff = 2130968792;

			public const int receiveGpsNoOn = 2130968793;

			public const int receiveGPSWiFiOff = 2130968794;

			public const int receiveGPSWiFiOn = 2130968795;

			public const int receiveGPSWiFiYesOff = 2130968796;

			public const int receiveGPSWiFiYesOffConnected = 2130968797;

			public const int receiveGPSWiFiYesOn = 2130968798;

			public const int receiveGPSWiFiYesOnConnected = 2130968799;

			public const int receiveGpsYesOff = 2130968800;

			public const int receiveGpsYesOn = 2130968801;

			public const int redCircle = 2130968802;

			public const int redCircleFilled = 2130968803;

			public const int redCircleYellowContent = 2130968804;

			public const int refresh = 2130968805;

			public const int refreshOff = 2130968806;

			public const int refreshOn = 2130968807;

			public const int Regions = 2130968808;

			public const int RegionTotal = 2130968809;

			public const int Reload = 2130968810;

			public const int RotateLeftOff = 2130968811;

			public const int RotateLeftOn = 2130968812;

			public const int RotateLeftState = 2130968813;

			public const int RotateRightOff = 2130968814;

			public const int RotateRightOn = 2130968815;

			public const int RotateRightState = 2130968816;

			public const int routeOff = 2130968817;

			public const int routeOn = 2130968818;

			public const int routePlanOff = 2130968819;

			public const int routePlanOn = 2130968820;

			public const int RouteState = 2130968821;

			public const int Save = 2130968822;

			public const int SaveOff = 2130968823;

			public const int SaveOn = 2130968824;

			public const int saveRouteOff = 2130968825;

			public const int saveRouteOn = 2130968826;

			public const int SaveRouteState = 2130968827;

			public const int search = 2130968828;

			public const int Select = 2130968829;

			public const int SelectOff = 2130968830;

			public const int SelectOn = 2130968831;

			public const int selectWaypointOff = 2130968832;

			public const int selectWaypointOn = 2130968833;

			public const int ship = 2130968834;

			public const int ship2 = 2130968835;

			public const int shipChartToggleChartOn = 2130968836;

			public const int shipChartToggleShipOn = 2130968837;

			public const int shipChartToggleState = 2130968838;

			public const int shopOff = 2130968839;

			public const int shopOn = 2130968840;

			public const int splash = 2130968841;

			public const int tempBackground = 2130968842;

			public const int three = 2130968843;

			public const int threeOff = 2130968844;

			public const int threeOn = 2130968845;

			public const int two = 2130968846;

			public const int twoOff = 2130968847;

			public const int twoOn = 2130968848;

			public const int updateAvailable = 2130968849;

			public const int updated = 2130968850;

			public const int waddenzee = 2130968851;

			public const int WifiNoState = 2130968852;

			public const int WifiYesState = 2130968853;

			public const int wiIcon = 2130968854;

			public const int wirelessNoOff = 2130968855;

			public const int wirelessNoOn = 2130968856;

			public const int WirelessStrong = 2130968857;

			public const int wirelessYesOff = 2130968858;

			public const int wirelessYesOn = 2130968859;

			public const int world = 2130968860;

			public const int wwwUrl = 2130968861;

			public const int zeeland = 2130968862;

			public const int ZoomIn = 2130968863;

			public const int ZoomInButton = 2130968864;

			public const int ZoomInOff = 2130968865;

			public const int ZoomInOn = 2130968866;

			public const int ZoomInState = 2130968867;

			public const int ZoomOut = 2130968868;

			public const int ZoomOutButton = 2130968869;

			public const int ZoomOutOff = 2130968870;

			public const int ZoomOutOn = 2130968871;

			public const int ZoomOutState = 2130968872;

			public const int activatetabborder = 2130968873;

			public const int arrow_down = 2130968874;

			public const int arrow_up = 2130968875;

			public const int Brightness_Day_On = 2130968876;

			public const int Brightness_Mid = 2130968877;

			public const int Brightness_Night_On = 2130968878;

			public const int btn_brightness_percentage_high = 2130968879;

			public const int btn_brightness_percentage_low = 2130968880;

			public const int btn_brightness_percentage_med = 2130968881;

			public const int btn_gps_enabled = 2130968882;

			public const int btn_gps_fix = 2130968883;

			public const int btn_gps_inaccurate = 2130968884;

			public const int btn_gps_noc = 2130968885;

			public const int btn_gps_nofix = 2130968886;

			public const int btn_wifi_con = 2130968887;

			public const int btn_wifi_noc = 2130968888;

			public const int check_b = 2130968889;

			public const int deactivatetabborder = 2130968890;

			public const int error = 2130968891;

			public const int hard_drive = 2130968892;

			public const int ic_popup_sync = 2130968893;

			public const int img_ankeractive = 2130968894;

			public const int img_background_compass_large = 2130968895;

			public const int img_btn_map_red = 2130968896;

			public const int img_btn_satelite_red = 2130968897;

			public const int img_compass_background_north_white = 2130968898;

			public const int img_icon_ship_250x250 = 2130968899;

			public const int img_icon_ship_red_250x250 = 2130968900;

			public const int list_img_100 = 2130968901;

			public const int list_img_110 = 2130968902;

			public const int list_img_120 = 2130968903;

			public const int list_img_130 = 2130968904;

			public const int list_img_140 = 2130968905;

			public const int list_img_150 = 2130968906;

			public const int list_img_160 = 2130968907;

			public const int list_img_170 = 2130968908;

			public const int list_img_180 = 2130968909;

			public const int list_img_190 = 2130968910;

			public const int list_img_200 = 2130968911;

			public const int list_img_210 = 2130968912;

			public const int list_img_220 = 2130968913;

			public const int list_img_230 = 2130968914;

			public const int list_img_240 = 2130968915;

			public const int tab_off = 2130968916;

			public const int tab_on = 2130968917;

			public const int unlocked = 2130968918;

			public const int unlocked_g = 2130968919;

			public const int wrench_b = 2130968920;

			public const int wrench_g = 2130968921;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int aankomst = 2131034132;

			public const int Adres = 2131034112;

			public const int aisActiveCheckBox = 2131034133;

			public const int AisButtons = 2131034113;

			public const int aisInfoContainer1 = 2131034134;

			public const int aisInfoContainer11 = 2131034135;

			public const int aisInfoContainer12 = 2131034136;

			public const int aisInfoContainer13 = 2131034137;

			public const int aisInfoContainer14 = 2131034138;

			public const int aisInfoContainer15 = 2131034139;

			public const int aisInfoContainer16 = 2131034140;

			public const int aisInfoContainer2 = 2131034141;

			public const int aisInfoContainer21 = 2131034142;

			public const int aisInfoContainer22 = 2131034143;

			public const int aisInfoContainer23 = 2131034144;

			public const int aisInfoContainer24 = 2131034145;

			public const int aisInfoContainer25 = 2131034146;

			public const int aisInfoContainer26 = 2131034147;

			public const int aisInfoContainer3 = 2131034148;

			public const int aisInfoContainer31 = 2131034149;

			public const int aisInfoContainer32 = 2131034150;

			public const int aisInfoContainer33 = 2131034151;

			public const int aisInfoContainer34 = 2131034152;

			public const int aisInfoContainer35 = 2131034153;

			public const int aisInfoContainer36 = 2131034154;

			public const int aisInfoContainer37 = 2131034155;

			public const int aisInfoContainer4 = 2131034156;

			public const int aisInfoContainer41 = 2131034157;

			public const int aisInfoContainer42 = 2131034158;

			public const int aisInfoContainer43 = 2131034159;

			public const int aisInfoGlobalContainer = 2131034160;

			public const int aisInfoMmsiList = 2131034161;

			public const int aisInfoTargetContainer = 2131034162;

			public const int aisOverlay = 2131034163;

			public const int aisSettingsEmptyFields = 2131034164;

			public const int aisVoyageSettingsEmptyFields = 2131034165;

			public const int aisVoyageSettingsItem = 2131034166;

			public const int allowVDMCheckBox = 2131034167;

			public const int allowVDOCheckBox = 2131034168;

			public const int anchorPortsListView = 2131034169;

			public const int anchorPortsOverlay = 2131034170;

			public const int AppInfo = 2131034114;

			public const int brightnessContainer = 2131034171;

			public const int btnAnchorPortsTab = 2131034172;

			public const int btnCancelAisSettings = 2131034173;

			public const int btnCancelAisVoyageSettings = 2131034174;

			public const int btnCancelNS = 2131034175;

			public const int btnCancelSettings = 2131034176;

			public const int btnClose = 2131034177;

			public const int btnDateTimePickerCancel = 2131034178;

			public const int btnDateTimePickerOk = 2131034179;

			public const int btnDeleteRegion = 2131034180;

			public const int btnGeneralTab = 2131034181;

			public const int btnGoToTeldanorShopNS = 2131034182;

			public const int btnGoToPositionNS = 2131034183;

			public const int btnLatLonTab = 2131034184;

			public const int btnMapType = 2131034185;

			public const int btnOkAisVoyageSettings = 2131034186;

			public const int btnPlacesTab = 2131034187;

			public const int btnRegionsTab = 2131034188;

			public const int btnReloadStore = 2131034189;

			public const int btnSaveAisSettings = 2131034190;

			public const int btnSaveSettings = 2131034191;

			public const int btnShipSettingsTab = 2131034192;

			public const int btnStartDownload = 2131034193;

			public const int btnUpdateRegion = 2131034194;

			public const int btnVoyageTab = 2131034195;

			public const int buttons = 2131034196;

			public const int buttonsContainer = 2131034197;

			public const int buyButton = 2131034198;

			public const int buyOptionsButton = 2131034199;

			public const int centerView = 2131034200;

			public const int chart = 2131034201;

			public const int chartInfo = 2131034202;

			public const int chartItems = 2131034203;

			public const int chartItems2 = 2131034204;

			public const int chartoverlay = 2131034205;

			public const int chbxBuoys = 2131034206;

			public const int chbxCompass = 2131034207;

			public const int chbxLights = 2131034208;

			public const int chbxPositionInfo = 2131034209;

			public const int chbxShipInfo = 2131034210;

			public const int chbxStandby = 2131034211;

			public const int checkboxes = 2131034212;

			public const int chkbxAndroidAccessoryFT312D = 2131034213;

			public const int closeAisInfoDialog = 2131034214;

			public const int clubName = 2131034215;

			public const int compass = 2131034216;

			public const int compassArrow = 2131034217;

			public const int compassBackground = 2131034218;

			public const int connectionContainer1 = 2131034219;

			public const int connectionContainer2 = 2131034220;

			public const int connectionContainer3 = 2131034221;

			public const int connectionContainer4 = 2131034222;

			public const int connectionInfo = 2131034223;

			public const int Contact = 2131034115;

			public const int content = 2131034224;

			public const int dateTime = 2131034225;

			public const int detailView = 2131034226;

			public const int dialog_button = 2131034227;

			public const int dismiss_dialog_button = 2131034228;

			public const int dismiss_helpdialog_button = 2131034229;

			public const int downloadBtnContainer = 2131034230;

			public const int downloadBtnContainer2 = 2131034231;

			public const int downloadIcon = 2131034232;

			public const int dtpDate = 2131034233;

			public const int footer = 2131034234;

			public const int fullScreenImage = 2131034235;

			public const int GoToLatLonContainer = 2131034116;

			public const int gotoPlace = 2131034236;

			public const int header = 2131034237;

			public const int helpContainer = 2131034238;

			public const int helpItem = 2131034239;

			public const int helpRowContainer = 2131034240;

			public const int hostLabel = 2131034241;

			public const int hostText = 2131034242;

			public const int hybrid = 2131034243;

			public const int imageView1 = 2131034244;

			public const int imgBasket = 2131034245;

			public const int imgBuyIcon = 2131034246;

			public const int imgCart = 2131034247;

			public const int imgDownload = 2131034248;

			public const int imgDownloadResultIcon = 2131034249;

			public const int imgEmail = 2131034250;

			public const int imgIcon = 2131034251;

			public const int imgLogo = 2131034252;

			public const int imgRegions = 2131034253;

			public const int imgReload = 2131034254;

			public const int imgShop = 2131034255;

			public const int imgWebsite = 2131034256;

			public const int info = 2131034257;

			public const int Info = 2131034117;

			public const int infoIcon = 2131034258;

			public const int infoWindow = 2131034259;

			public const int instInfoIcon = 2131034260;

			public const int instInfoText = 2131034261;

			public const int lat1Text = 2131034262;

			public const int lat2Text = 2131034263;

			public const int LatContainer = 2131034118;

			public const int LayoutPreference = 2131034119;

			public const int lblAankomstdatum = 2131034264;

			public const int lblAdres = 2131034265;

			public const int lblAirdraught = 2131034266;

			public const int lblAssistingtugs = 2131034267;

			public const int lblBeam = 2131034268;

			public const int lblBlueSign = 2131034269;

			public const int lblCallSign = 2131034270;

			public const int lblCog = 2131034271;

			public const int lblContact = 2131034272;

			public const int lblCrew = 2131034273;

			public const int lblDestination = 2131034274;

			public const int lblDraught = 2131034275;

			public const int lblENI = 2131034276;

			public const int lblEta = 2131034277;

			public const int lblHazardousCargo = 2131034278;

			public const int lblHeight = 2131034279;

			public const int lblImo = 2131034280;

			public const int lblInland = 2131034281;

			public const int lblLastSeen = 2131034282;

			public const int lblLat = 2131034283;

			public const int lblLength = 2131034284;

			public const int lblLoaded = 2131034285;

			public const int lblLon = 2131034286;

			public const int lblMMSI = 2131034287;

			public const int lblName = 2131034288;

			public const int lblNavStat = 2131034289;

			public const int lblOndertekening = 2131034290;

			public const int lblPassengers = 2131034291;

			public const int lblPersonsOnBoard = 2131034292;

			public const int lblPlaats = 2131034293;

			public const int lblPob = 2131034294;

			public const int lblReportingRate = 2131034295;

			public const int lblRot = 2131034296;

			public const int lblShipName = 2131034297;

			public const int lblShipStaticData = 2131034298;

			public const int lblShipTypeEri = 2131034299;

			public const int lblShipTypeImo = 2131034300;

			public const int lblSog = 2131034301;

			public const int lblStatusBlueSign = 2131034302;

			public const int lblSupportingPersonnel = 2131034303;

			public const int lblTransponder = 2131034304;

			public const int lblTypeOfShip = 2131034305;

			public const int lblVertrekdatum = 2131034306;

			public const int lblVoyageData = 2131034307;

			public const int lblVoyageStaticData = 2131034308;

			public const int lblWaterweg = 2131034309;

			public const int lblWidth = 2131034310;

			public const int linearLayout1 = 2131034313;

			public const int LinLayBuy = 2131034120;

			public const int LinLayBuyOptions = 2131034121;

			public const int LinLayDownload = 2131034122;

			public const int linLayInstallInfo = 2131034311;

			public const int LinLayRegions = 2131034123;

			public const int LinLayStore = 2131034124;

			public const int LinLayStoreInfo = 2131034125;

			public const int linLayWaitingForGps = 2131034312;

			public const int list_image = 2131034314;

			public const int llGenTab = 2131034315;

			public const int llShipSettings = 2131034316;

			public const int llVoyage = 2131034317;

			public const int lon1Text = 2131034318;

			public const int lon2Text = 2131034319;

			public const int LonContainer = 2131034126;

			public const int mapFrame = 2131034320;

			public const int navigation = 2131034321;

			public const int noChartsHeadContainer = 2131034322;

			public const int NoInternet = 2131034127;

			public const int none = 2131034323;

			public const int normal = 2131034324;

			public const int ondertekening = 2131034325;

			public const int optionsDescription = 2131034326;

			public const int optionsFullDescription = 2131034327;

			public const int optionsPrice = 2131034328;

			public const int optionsTitle = 2131034329;

			public const int percentText = 2131034330;

			public const int pgbDownloadProgress = 2131034331;

			public const int pgbInitializeProgress = 2131034332;

			public const int pgbLoading = 2131034333;

			public const int pgbLoadingData = 2131034334;

			public const int pgbManageProgress = 2131034335;

			public const int pgbWaitingGps = 2131034336;

			public const int Plaats = 2131034128;

			public const int placesListView = 2131034337;

			public const int portLabel = 2131034338;

			public const int portText = 2131034339;

			public const int positionInfo = 2131034340;

			public const int previewImg1 = 2131034341;

			public const int productslist = 2131034342;

			public const int rangeLabel = 2131034343;

			public const int rangeText = 2131034344;

			public const int regionDescription = 2131034345;

			public const int regionExpiration = 2131034346;

			public const int regionFullDescription = 2131034347;

			public const int regionPrice = 2131034348;

			public const int regionsListView = 2131034351;

			public const int regionsOverview = 2131034352;

			public const int regionTitle = 2131034349;

			public const int regionUpdateImg = 2131034350;

			public const int relativeLayout1 = 2131034355;

			public const int rellay1 = 2131034356;

			public const int rellay2 = 2131034357;

			public const int relLayChartContainer = 2131034353;

			public const int relLayLoadingScreen = 2131034354;

			public const int RelLayStoreWelcome = 2131034129;

			public const int reservation = 2131034358;

			public const int Reservation = 2131034130;

			public const int rightEndArrow = 2131034359;

			public const int routeButtons = 2131034360;

			public const int satellite = 2131034361;

			public const int satelliteIcon = 2131034362;

			public const int scrollView1 = 2131034363;

			public const int searchText = 2131034364;

			public const int seekbarBrightness = 2131034365;

			public const int seekbarTextSize = 2131034366;

			public const int settingsItem = 2131034367;

			public const int ship = 2131034368;

			public const int shipInfo = 2131034369;

			public const int spHazardousCargo = 2131034370;

			public const int spLoaded = 2131034371;

			public const int spNavStat = 2131034372;

			public const int spRepRate = 2131034373;

			public const int spShipTypeEri = 2131034374;

			public const int spShipTypeImo = 2131034375;

			public const int spTransponder = 2131034376;

			public const int symbols = 2131034377;

			public const int tbtnAIS = 2131034378;

			public const int tbtnAddRoutePoint = 2131034379;

			public const int tbtnAisInfo = 2131034380;

			public const int tbtnAnchorState = 2131034381;

			public const int tbtnBackToNavigaton = 2131034382;

			public const int tbtnBrightness = 2131034383;

			public const int tbtnChart = 2131034384;

			public const int tbtnClearRoute = 2131034385;

			public const int tbtnDay = 2131034386;

			public const int tbtnDeleteRoute = 2131034387;

			public const int tbtnDeleteRoutePoint = 2131034388;

			public const int tbtnEditRoutePoints = 2131034389;

			public const int tbtnGoogleMap = 2131034390;

			public const int tbtnGps = 2131034391;

			public const int tbtnMenu = 2131034392;

			public const int tbtnMonitor = 2131034393;

			public const int tbtnNavigate = 2131034394;

			public const int tbtnNight = 2131034395;

			public const int tbtnOpenRoute = 2131034396;

			public const int tbtnRotateLeft = 2131034397;

			public const int tbtnRotateRight = 2131034398;

			public const int tbtnRoutePlan = 2131034399;

			public const int tbtnSaveRoute = 2131034400;

			public const int tbtnSimulate = 2131034401;

			public const int tbtnWifi = 2131034402;

			public const int tbtnZoomIn = 2131034403;

			public const int tbtnZoomOut = 2131034404;

			public const int terrain = 2131034405;

			public const int text = 2131034406;

			public const int textView1 = 2131034407;

			public const int textView2 = 2131034408;

			public const int textView3 = 2131034409;

			public const int thumbnail = 2131034410;

			public const int title = 2131034411;

			public const int tmpTime = 2131034412;

			public const int txtAankomstdatum = 2131034414;

			public const int txtAdres = 2131034415;

			public const int txtAirdraught = 2131034416;

			public const int txtAISName = 2131034413;

			public const int txtAisVoyageSettingsEmptyFields = 2131034417;

			public const int txtAssistingTugs = 2131034418;

			public const int txtBeam = 2131034419;

			public const int txtBearing = 2131034420;

			public const int txtBlueSign = 2131034421;

			public const int txtBuy = 2131034422;

			public const int txtBuyInfo = 2131034423;

			public const int txtBuyOptionsTitle = 2131034424;

			public const int txtBuyTitle = 2131034425;

			public const int txtCallSign = 2131034427;

			public const int txtCX = 2131034426;

			public const int txtCog = 2131034428;

			public const int txtContact = 2131034429;

			public const int txtCrew = 2131034430;

			public const int txtDate = 2131034431;

			public const int txtDestination = 2131034432;

			public const int txtDistance = 2131034433;

			public const int txtDownload = 2131034434;

			public const int txtDownloadInfo = 2131034435;

			public const int txtDownloadInfo2 = 2131034436;

			public const int txtDownloadRegionTitle = 2131034437;

			public const int txtDownloadResult = 2131034438;

			public const int txtDownloadTitle = 2131034439;

			public const int txtDraught = 2131034440;

			public const int txtENI = 2131034441;

			public const int txtETA = 2131034442;

			public const int txtEta = 2131034443;

			public const int txtHazardousCargo = 2131034444;

			public const int txtHeight = 2131034445;

			public const int txtImo = 2131034446;

			public const int txtLastSeen = 2131034447;

			public const int txtLat = 2131034448;

			public const int txtLat1 = 2131034449;

			public const int txtLat2 = 2131034450;

			public const int txtLength = 2131034451;

			public const int txtLoaded = 2131034452;

			public const int txtLoadingText = 2131034453;

			public const int txtLon = 2131034454;

			public const int txtLon1 = 2131034455;

			public const int txtLon2 = 2131034456;

			public const int txtManageResult = 2131034458;

			public const int txtMMSI = 2131034457;

			public const int txtNavStat = 2131034459;

			public const int txtNoChartsMessage = 2131034460;

			public const int txtOndertekening = 2131034461;

			public const int txtPassengers = 2131034463;

			public const int txtPersonsOnBoard = 2131034464;

			public const int txtPlaats = 2131034465;

			public const int txtPob = 2131034466;

			public const int txtPT = 2131034462;

			public const int txtRegionManageTitle = 2131034467;

			public const int txtRegions = 2131034468;

			public const int txtRegionsInfo = 2131034469;

			public const int txtRegionsTitle = 2131034470;

			public const int txtRot = 2131034471;

			public const int txtShipName = 2131034472;

			public const int txtSog = 2131034473;

			public const int txtStatusBlueSign = 2131034474;

			public const int txtStoreInfo = 2131034475;

			public const int txtStoreTitle = 2131034476;

			public const int txtStoreTitle2 = 2131034477;

			public const int txtSupportingPersonnel = 2131034478;

			public const int txtTime = 2131034479;

			public const int txtTitle = 2131034480;

			public const int txtTypeOfShip = 2131034481;

			public const int txtVertrekdatum = 2131034482;

			public const int txtWaterweg = 2131034484;

			public const int txtWidth = 2131034485;

			public const int txtWP = 2131034483;

			public const int updateBtnContainer = 2131034486;

			public const int vertrek = 2131034487;

			public const int view = 2131034488;

			public const int waitingGpsText = 2131034489;

			public const int Waterweg = 2131034131;

			public const int wpInfo = 2131034490;

			public const int adres_layout = 2131034491;

			public const int aisVoyageSettingsEmptyFields1 = 2131034492;

			public const int alarmOcxButton = 2131034493;

			public const int AnchorStateButton = 2131034494;

			public const int btn_Center = 2131034495;

			public const int btn_Chart = 2131034496;

			public const int Btn_Dismiss = 2131034497;

			public const int btn_Monitor = 2131034498;

			public const int btnGoToLatLonTab = 2131034499;

			public const int Button_ok = 2131034500;

			public const int buttoncancel = 2131034501;

			public const int buttonok = 2131034502;

			public const int chbxText = 2131034503;

			public const int club_name = 2131034504;

			public const int compass_container = 2131034505;

			public const int compass_image_large = 2131034506;

			public const int compass_image_small = 2131034507;

			public const int contact_layout = 2131034508;

			public const int dialog_picklocation_anchorPortsListview = 2131034509;

			public const int dialog_picklocation_placesListview = 2131034510;

			public const int dialog_picklocation_regionsListview = 2131034511;

			public const int dialog_picklocation_searchText = 2131034512;

			public const int edfirstlat = 2131034513;

			public const int edfirstlon = 2131034514;

			public const int edittextinput = 2131034515;

			public const int edsecondlat = 2131034516;

			public const int edsecondlon = 2131034517;

			public const int fullImageView = 2131034518;

			public const int goToLatLonContainer = 2131034519;

			public const int info_layout = 2131034520;

			public const int llAngleAndCompassControl = 2131034521;

			public const int LLBottomInfoHolder = 2131034522;

			public const int llMenu = 2131034523;

			public const int llPositionInfo = 2131034524;

			public const int LLPosLeftSide = 2131034525;

			public const int llShipInfo = 2131034526;

			public const int LLShipPos = 2131034527;

			public const int mapFragment = 2131034528;

			public const int menuCharts = 2131034529;

			public const int menuHelp = 2131034530;

			public const int menuSettings = 2131034531;

			public const int optionDescription = 2131034532;

			public const int optionFullDescription = 2131034533;

			public const int optionImageIcon = 2131034534;

			public const int optionPrice = 2131034535;

			public const int optionTitle = 2131034536;

			public const int picklocation_Dismiss = 2131034537;

			public const int picklocation_Ok = 2131034538;

			public const int plaats_layout = 2131034539;

			public const int reservation_layout = 2131034540;

			public const int RotateLeftState = 2131034541;

			public const int RotateRightState = 2131034542;

			public const int SeekBarBrightness = 2131034543;

			public const int SeekBarTextSize = 2131034544;

			public const int tbtnBrightnessDay = 2131034545;

			public const int tbtnBrightnessNight = 2131034546;

			public const int txtDateTime = 2131034547;

			public const int txtStatusBlueSignText = 2131034548;

			public const int waterweg_layout = 2131034549;

			public const int zoomIn = 2131034550;

			public const int zoomOut = 2131034551;

			public const int menuGoToLatLon = 2131034552;

			public const int menuJumpTo = 2131034553;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			public const int AisInfo = 2131099648;

			public const int AisSettings = 2131099649;

			public const int AisVoyageSettings = 2131099650;

			public const int AnchorPortInfo = 2131099651;

			public const int customDateTimePickerDialog = 2131099652;

			public const int customListView = 2131099653;

			public const int customSpinner_item = 2131099654;

			public const int Footer_BG = 2131099655;

			public const int FullScreenImage = 2131099656;

			public const int gm = 2131099657;

			public const int GoToLatLonDialogFragmentLayout = 2131099658;

			public const int gradient_bg = 2131099659;

			public const int gradient_bg_hover = 2131099660;

			public const int Header_BG = 2131099661;

			public const int HelpDialogFragmentLayout = 2131099662;

			public const int image_bg = 2131099663;

			public const int image_bgBlack = 2131099664;

			public const int JumpToDialogFragmentLayout = 2131099665;

			public const int list_rowAvailableRegion = 2131099666;

			public const int list_rowBuyOptions = 2131099667;

			public const int list_rowBuyRegion = 2131099668;

			public const int list_rowDownloadRegion = 2131099669;

			public const int list_selector = 2131099670;

			public const int Main = 2131099671;

			public const int Menu = 2131099672;

			public const int Navigation_BG = 2131099673;

			public const int NoChartsDialogFragmentLayout = 2131099674;

			public const int PickPlaceDialogFragmentLayout = 2131099675;

			public const int Preference = 2131099676;

			public const int PurchaseStore = 2131099677;

			public const int Settings_dialog_layout = 2131099678;

			public const int spinnerRow = 2131099679;

			public const int activity_main = 2131099680;

			public const int anchorport_info = 2131099681;

			public const int available_list = 2131099682;

			public const int buy_list = 2131099683;

			public const int buy_options_list = 2131099684;

			public const int CustomAisVoyageSettingsDialog = 2131099685;

			public const int DateTimePicker = 2131099686;

			public const int dialog_picklocation = 2131099687;

			public const int dialoggotolatlon = 2131099688;

			public const int dialogtextinput = 2131099689;

			public const int downloadable_list = 2131099690;

			public const int full_screen_image = 2131099691;

			public const int GoogleMaps = 2131099692;

			public const int Help = 2131099693;

			public const int layoutAisInfo = 2131099694;

			public const int listitem_text = 2131099695;

			public const int NoCharts = 2131099696;

			public const int Settings = 2131099697;

			public const int SpinnerTextView = 2131099698;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			public const int menu_main = 2131427329;
			
			public const int menu_neptune_h = 2131427328;
			
			static Menu() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class String {
			
			public const int action_settings1 = 2131165185;

			public const int action_settings2 = 2131165186;

			public const int action_settings3 = 2131165187;

			public const int action_settings4 = 2131165188;

			public const int ApplicationName = 2131165184;

			public const int auth_client_needs_enabling_title = 2131165189;

			public const int auth_client_needs_installation_title = 2131165190;

			public const int auth_client_needs_update_title = 2131165191;

			public const int auth_client_play_services_err_notification_msg = 2131165192;

			public const int auth_client_requested_by_msg = 2131165193;

			public const int auth_client_using_bad_version_title = 2131165194;

			public const int common_google_play_services_enable_button = 2131165195;

			public const int common_google_play_services_enable_text = 2131165196;

			public const int common_google_play_services_enable_title = 2131165197;

			public const int common_google_play_services_install_button = 2131165198;

			public const int common_google_play_services_install_text_phone = 2131165199;

			public const int common_google_play_services_install_text_tablet = 2131165200;

			public const int common_google_play_services_install_title = 2131165201;

			public const int common_google_play_services_invalid_account_text = 2131165202;

			public const int common_google_play_services_invalid_account_title = 2131165203;

			public const int common_google_play_services_network_error_text = 2131165204;

			public const int common_google_play_services_network_error_title = 2131165205;

			public const int common_google_play_services_unknown_issue = 2131165206;

			public const int common_google_play_services_unsupported_text = 2131165207;

			public const int common_google_play_services_unsupported_title = 2131165208;

			public const int common_google_play_services_update_button = 2131165209;

			public const int common_google_play_services_update_text = 2131165210;

			public const int common_google_play_services_update_title = 2131165211;

			public const int common_signin_button_text = 2131165212;

			public const int common_signin_button_text_long = 2131165213;

			public const int label_headername_route = 2131165214;

			public const int maptype_prompt = 2131165215;

			public const int message_aisinfo_detail = 2131165219;

			public const int message_cancel = 2131165220;

			public const int message_clear_route = 2131165221;

			public const int message_close = 2131165222;

			public const int message_close_app = 2131165223;

			public const int message_delete_route = 2131165224;

			public const int message_help = 2131165225;

			public const int message_loading_chartindex = 2131165226;

			public const int message_loading_simulatorfile = 2131165227;

			public const int message_loading_title = 2131165228;

			public const int message_Message1 = 2131165216;

			public const int message_Message2 = 2131165217;

			public const int message_no = 2131165229;

			public const int message_NoCharts = 2131165218;

			public const int message_ok = 2131165230;

			public const int message_open_chart = 2131165231;

			public const int message_open_route = 2131165232;

			public const int message_save_route = 2131165233;

			public const int message_title_route = 2131165234;

			public const int message_yes = 2131165235;

			public const int title_ais_overview = 2131165236;

			public const int title_close_app = 2131165237;

			public const int AisTargetInfo = 2131165238;

			public const int Cancel = 2131165239;

			public const int Delete = 2131165240;

			public const int help = 2131165241;

			public const int Load = 2131165242;

			public const int locationSearch = 2131165243;

			public const int No = 2131165244;

			public const int no_charts = 2131165245;

			public const int no_charts_message1 = 2131165246;

			public const int no_charts_message2 = 2131165247;

			public const int OK = 2131165248;

			public const int Route = 2131165249;

			public const int Routenamemessage = 2131165250;

			public const int Wanttoclearroute = 2131165251;

			public const int Wanttosaveroute = 2131165252;

			public const int Yes = 2131165253;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public const int Theme_Splash = 2131230720;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] MapAttrs = new int[] {
					2130837504,
					2130837505,
					2130837506,
					2130837507,
					2130837508,
					2130837509,
					2130837510,
					2130837511,
					2130837512,
					2130837513,
					2130837514,
					2130837515,
					2130837516,
					2130837517};

			// aapt resource value: 0
			public const int MapAttrs_cameraBearing = 0;

			// aapt resource value: 1
			public const int MapAttrs_cameraTargetLat = 1;

			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLng = 2;

			// aapt resource value: 3
			public const int MapAttrs_cameraTilt = 3;

			// aapt resource value: 4
			public const int MapAttrs_cameraZoom = 4;

			// aapt resource value: 5
			public const int MapAttrs_mapType = 5;

			// aapt resource value: 6
			public const int MapAttrs_uiCompass = 6;

			// aapt resource value: 7
			public const int MapAttrs_uiRotateGestures = 7;

			// aapt resource value: 8
			public const int MapAttrs_uiScrollGestures = 8;

			// aapt resource value: 9
			public const int MapAttrs_uiTiltGestures = 9;

			// aapt resource value: 10
			public const int MapAttrs_uiZoomControls = 10;

			// aapt resource value: 11
			public const int MapAttrs_uiZoomGestures = 11;

			// aapt resource value: 12
			public const int MapAttrs_useViewLifecycle = 12;

			// aapt resource value: 13
			public const int MapAttrs_zOrderOnTop = 13;
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
		
		public class Xml {
			
			public const int preferences = 2131361792;
			
			static Xml() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
