/// <summary>
/// One ad slot of AdInfos. AdViewId stays null until the slot has been registered with the plugin.
/// </summary>
public class AdInfo
{
	public IMobileSdkAdsUnityPlugin.AdType AdType { get; set; }
	public string TestPID { get; set; }
	public string TestMID { get; set; }
	public string TestSID { get; set; }
	public int? AdViewId { get; set; }
}
