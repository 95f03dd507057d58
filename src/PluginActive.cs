/// <summary>
/// Which optional features this build shows. Read on first use from the "PluginActive" table
/// ("field name, value" rows).
/// </summary>
public class PluginActive
{
	static PluginActive s_instance;

	public static PluginActive Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new PluginActive();
				SetupMgr.FillFields(s_instance, SetupMgr.ReadTable("PluginActive"));
			}
			return s_instance;
		}
	}

	public bool Pets = true;
	public bool Accs = true;
	public bool dailySigin = true;

	/// <summary>
	/// How many times a notice is shown at most.
	/// </summary>
	public int notifyCount = 3;
}
