/// <summary>
/// What this build was made with: package id and version, pay SDK, channel, analytics key.
/// Read on first use from the "CompileConfig" table ("field name, value" rows).
/// </summary>
public class CompileConfig
{
	static CompileConfig s_instance;

	public static CompileConfig Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new CompileConfig();
				SetupMgr.FillFields(s_instance, SetupMgr.ReadTable("CompileConfig"));
			}
			return s_instance;
		}
	}

	public string bundleId = string.Empty;
	public string bundleVersion = "1.0";
	public PaySDK iapSDK = PaySDK.NoIAP;
	public string customChannel = string.Empty;
	public string umengKey = string.Empty;
}
