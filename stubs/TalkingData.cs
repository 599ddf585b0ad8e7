// Stand-in for the TalkingData game analytics SDK: nothing is sent. Each call is recorded in
// TalkingDataGA.Records (for tests) and printed.
using System.Collections.Generic;

public class TalkingDataGA
{
	public static readonly List<string> Records = new List<string>();

	public static void Record(string line)
	{
		Records.Add(line);
		System.Console.WriteLine("[TalkingData] " + line);
	}

	public static void OnStart(string appId, string channelId)
	{
		Record("OnStart " + appId + " " + channelId);
	}

	public static void OnEnd()
	{
		Record("OnEnd");
	}

	public static string GetDeviceId()
	{
		// Here this is the machine and user names joined by a dash, unlike the SDK, which returns
		// its own device identifier.
		return System.Environment.MachineName + "-" + System.Environment.UserName;
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, object> pair in parameters)
			pairs.Add(pair.Key + "=" + pair.Value);
		Record("OnEvent " + actionId + " " + string.Join(",", pairs));
	}
}

public class TDGAAccount
{
	public string AccountId;

	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingDataGA.Record("SetAccount " + accountId);
		return new TDGAAccount { AccountId = accountId };
	}
}

public class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		TalkingDataGA.Record("OnPurchase " + item + " x" + itemNumber + " " + priceInVirtualCurrency);
	}
}
