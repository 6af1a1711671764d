// スタティック型のアドインフォ情報（サンプルとして「Banner」と「FullScreenAd」を作ってます）
public static class AdInfos
{
	/// <summary>
	/// Phone ad settings keyed by ad format name, filled once by the static constructor below.
	/// Entries here leave AdType at its default, unlike the tablet ones.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, AdInfo> SPAdInfos;
	/// <summary>
	/// Tablet ad settings keyed by format name; each entry sets AdType explicitly and uses one
	/// TestMID on every platform, since no platform check is made for them.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, AdInfo> TabletAdInfos;

	/// <summary>
	/// Runs once, before the first use of AdInfos, so the platform checks below are evaluated a
	/// single time. Dictionary.Add throws on a repeated key, so each name may appear only once per
	/// dictionary.
	/// </summary>
	static AdInfos()
	{
		// Every phone entry picks TestMID and TestSID by the same rule: the first value when
		// running on iPhone, the second on any other platform, including Android and the editor.
		var adInfos = new System.Collections.Generic.Dictionary<string, AdInfo> ();

		// スマートフォン用
		adInfos.Add("Banner", new AdInfo {
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "342407" : "342414"});
		adInfos.Add("BigBanner", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "342408" : "342415"});
		adInfos.Add("Rectangle", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "342409" : "342416"});
		adInfos.Add("Interstitial", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "342411" : "342418"});
		adInfos.Add("Icon", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "342410" : "342417"});
		adInfos.Add("Wall", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "349869" : "342419"});
		adInfos.Add("TextPopup", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "342412" : "342420"});
		adInfos.Add("Native", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "564741" : "564749"});
		adInfos.Add("NativeWide", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "564743" : "564750"});
		adInfos.Add("FullScreenAd", new AdInfo{
			TestPID = "34816",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "135002" : "135179",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "941827" : "941829"});
		// Unlike the other phone entries, this one holds literal uppercase text rather than
		// numeric ids, still chosen by the same iPhone check.
		adInfos.Add("FullScreenAdReal", new AdInfo{
			TestPID = "YOUR_PUBLISHER_ID",
			TestMID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "YOUR_IOS_MEDIA_ID" : "YOUR_ANDROID_MEDIA_ID",
			TestSID = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? "YOUR_IOS_SPOT_ID" : "YOUR_ANDROID_SPOT_ID"});
		
		// The local is then pointed at a fresh dictionary instead of being cleared; clearing it
		// would also empty SPAdInfos, which holds this same instance.
		SPAdInfos = adInfos;
		
		// タブレット用
		adInfos = new System.Collections.Generic.Dictionary<string, AdInfo> ();
		// Tablet and phone keys overlap only in Banner, BigBanner and Rectangle, so a name valid
		// in one dictionary may be missing from the other, and indexing it there throws
		// KeyNotFoundException.
		adInfos.Add("Banner", new AdInfo {
			AdType = IMobileSdkAdsUnityPlugin.AdType.Banner,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342421"});
		adInfos.Add("BigBanner", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.BigBanner,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342422"});
		adInfos.Add("SkyScraper", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.SkyScraper,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342423"});
		adInfos.Add("WideSkyScraper", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.WideSkyScraper,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342424"});
		adInfos.Add("SmallSquare", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.SmallSquare,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342425"});
		adInfos.Add("Square", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.Square,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342426"});
		adInfos.Add("Rectangle", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.Rectangle,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342427"});
		adInfos.Add("BigRectangle", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.BigRectangle,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342428"});
		adInfos.Add("HalfPage", new AdInfo{
			AdType = IMobileSdkAdsUnityPlugin.AdType.HalfPage,
			TestPID = "34816",
			TestMID = "135180",
			TestSID = "342429"});
		
		// Both dictionaries are public and mutable, so other code can add or replace entries after
		// this point.
		TabletAdInfos = adInfos;
	}

	/// <summary>
	/// Holds whichever AdInfo other code assigns; it stays null until set, and nothing here ties it
	/// to either dictionary.
	/// </summary>
	public static AdInfo SelectedAdInfo { get; set; }
}
