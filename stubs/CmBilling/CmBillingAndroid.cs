// Stand-in for the China Mobile billing SDK (CmBillingAndroid): calls are recorded, nothing is shown or charged.
using System.Collections.Generic;

public class CmBillingAndroid
{
	public static readonly CmBillingAndroid Instance = new CmBillingAndroid();
	/// <summary>One line per call.</summary>
	public readonly List<string> Recorded = new List<string>();

	public void ShowMoreGames() { lock (Recorded) Recorded.Add("ShowMoreGames"); }
}
