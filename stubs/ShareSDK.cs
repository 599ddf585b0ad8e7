// Stand-in for ShareSDK (cn.sharesdk.unity3d) and its MiniJSON: no share service can be reached here,
// so ShowShareMenu opens nothing and answers through shareHandler with Cancel. MiniJSON hands on to
// LitJson.
using System.Collections;

namespace cn.sharesdk.unity3d
{
	public enum ResponseState { Begin, Success, Fail, Cancel }

	public enum PlatformType { }

	public delegate void EventResultListener(int reqID, ResponseState state, PlatformType type, Hashtable data);

	public class ShareSDK : UnityEngine.MonoBehaviour
	{
		public EventResultListener authHandler;
		public EventResultListener shareHandler;

		public void ShowShareMenu(int reqID, PlatformType[] platforms, Hashtable content, int x, int y)
		{
			System.Console.WriteLine("[ShareSDK] share menu " + MiniJSON.jsonEncode(content) + ": cancelled (no share service)");
			if (shareHandler != null)
				shareHandler(reqID, ResponseState.Cancel, default(PlatformType), null);
		}
	}
}

public class MiniJSON
{
	public static string jsonEncode(object json)
	{
		return LitJson.JsonMapper.ToJson(json);
	}
}
