/*
 * Builds the game's starting data from CSV text assets under Resources/DataCvs and from
 * comma-joined records in PlayerPrefs, filling the static collections on Common. Start runs Init
 * only on a first load while Common.roadSet is false. Init picks a path by whether a record exists
 * under Common.playerName: the first-run path reads player, role and prop defaults from CSV and
 * saves them, and the restore path reads those three back from prefs. Both paths load the
 * level-up, newbie-guide and shell tables from CSV. Every loader refills the shared Array through
 * ReadCsv, so each one must finish with its table before the next loader runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInit : MonoBehaviour {

	/// <summary>
	/// Rows of the last CSV read, each split on commas. The readers treat row 0 as the header and
	/// read data from row 1. Every ReadCsv call replaces it.
	/// </summary>
	private string[][] Array;

	public bool gameReset = true;
	// Use this for initialization
	void Start () {
		// The tables and the saved records write numbers with '.' decimals between ',' fields,
		// whatever the device's culture.
		System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		if (Common.isFirstLoad && !Common.roadSet) {
			Init ();
		}

		Common.myTalkingData.OnStart ();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void Init() {
		// With gameReset true the wipe also removes the player key, so HasKey below is false and
		// the first-run path runs on every start.
		if (gameReset) {
			PlayerPrefs.DeleteAll ();
		}
		if ( PlayerPrefs.HasKey ( Common.playerName ) ) {
			GameDefaultInit();
		} else {
			GameFirstInit ();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	private void GameDefaultInit() {
		GetPlayerDataByPF ();
		GetLvUpData ();
		GetRoleDataByPF ();
		GetPropsByPF ();
		GetNewbieGuideData ();
		GetShellData ();
	}

	private void GetPlayerDataByPF() {
		string stringData = PlayerPrefs.GetString (Common.playerName);
		// A saved record has twelve fields in the order basePlayerData.ToString writes them, and
		// fields 2, 3 and 5 to 11 must be integers.
		string[] pfData = stringData.Split (","[0]);
		try {
			// A missing or non-numeric field throws before Init is reached, so basePlayerData
			// keeps its earlier values and the error is only logged.
			Common.basePlayerData.Init (pfData [0].ToString (), pfData [1].ToString (), int.Parse (pfData [2].ToString ())
				, int.Parse (pfData [3].ToString ()), pfData [4].ToString (), int.Parse (pfData [5].ToString ()),
				int.Parse (pfData [6]), int.Parse (pfData [7]), int.Parse (pfData [8]),
				int.Parse (pfData [9]), int.Parse (pfData [10]), int.Parse (pfData [11]));
		} catch(System.Exception e) {
			Debug.Log(e.ToString());
		}
	}

	private void GetRoleDataByPF() {
		ReadCsv ("Role");
		for (int i = 0; i < Array.Length; i++) {
			BaseRoleData brd = new BaseRoleData ();
			// The key is the role name from column 1 of Role, plus "And", plus the player name,
			// which matches what GetRoleDataByCsv saves.
			string pfName = GetDataByRowAndCol (i + 1, 1) + "And" + Common.playerName;
			if (PlayerPrefs.HasKey (pfName)) {
				string stringData = PlayerPrefs.GetString (pfName);
				string[] pfData = stringData.Split (',');
				try {
					// A record under 15 fields skips Init but is still filed by field 3: "1" goes
					// to HaveRoleData, "0" goes to LockRoleData and any other value goes to
					// neither. A record under 4 fields throws there and is logged.
					if (pfData.Length >= 15) {
						brd.Init (int.Parse (pfData [0]), pfData [1], int.Parse (pfData [2]), int.Parse (pfData [3]), pfData [4],
							pfData [5], pfData [6], int.Parse (pfData [7]), int.Parse (pfData [8]),
							float.Parse (pfData [9]), float.Parse (pfData [10]), float.Parse (pfData [11]), float.Parse (pfData [12]),
							int.Parse (pfData [13]), int.Parse (pfData [14]));
					}
					if (pfData [3] == "1") {
						Common.HaveRoleData.Add (brd);
					} else if (pfData [3] == "0") {
						Common.LockRoleData.Add (brd);
					}
				} catch (System.Exception e) {
					Debug.Log (e.ToString ());
				}
			}
		}
	}

	private void GetPropsByPF() {
		ReadCsv ("Props");
		for (int i = 0; i < Array.Length; i++) {
			PropsData pd = new PropsData ();
			// Same key pattern as GetPropDataFirst. GetShellData keys its flags with "And Shell", so
			// a shell row never shares a prop's pref.
			string pfName = Common.playerName + "And Props" + GetDataByRowAndCol (i + 1, 1);
			if (PlayerPrefs.HasKey (pfName)) {
				string stringData = PlayerPrefs.GetString (pfName);
				string[] pfData = stringData.Split (',');
				try {
					// A shorter record still adds pd without Init, and a parse failure skips the
					// Add.
					if ( pfData.Length >= 6) {
						pd.Init (int.Parse (pfData [0]), pfData [1], pfData [2], int.Parse (pfData [3]), pfData [4], int.Parse (pfData [5]));
					}
					Common.propsData.Add (pd);
				} catch (System.Exception e) {
					Debug.Log (e.ToString ());
				}
			}

		}
	}

	private void GameFirstInit() {
		GetPlayerDataByCsv ();
		GetLvUpData ();
		GetRoleDataByCsv ();
		GetPropDataFirst ();
		GetNewbieGuideData ();
		GetShellData ();
	}

	//玩家数据
	private void GetPlayerDataByCsv() {
		ReadCsv ("DefaultParamet");
		if (!string.IsNullOrEmpty (GetDataByRowAndCol (1, 0))) {
			Common.basePlayerData.Init (Common.playerName, GetDataByRowAndCol (1, 0), int.Parse (GetDataByRowAndCol (1, 1)), int.Parse (GetDataByRowAndCol (1, 2)),
				GetDataByRowAndCol (1, 3), int.Parse (GetDataByRowAndCol (1, 4)),
				int.Parse (GetDataByRowAndCol(1, 5)), int.Parse (GetDataByRowAndCol(1, 6)), int.Parse (GetDataByRowAndCol(1, 7)),
				int.Parse (GetDataByRowAndCol(1, 8)), int.Parse (GetDataByRowAndCol(1, 9)), int.Parse (GetDataByRowAndCol(1, 10)));
		}
		// This is saved even when row 1 is empty, so the key exists and the next start takes the
		// restore path unless gameReset wipes it.
		PlayerPrefs.SetString (Common.playerName, Common.basePlayerData.ToString ());
	}

	//角色数据
	private void GetRoleDataByCsv() {
		ReadCsv ("Role");
		for (int i = 0; i < Array.Length; i++) {
			BaseRoleData brd = new BaseRoleData ();
			if (!string.IsNullOrEmpty (GetDataByRowAndCol (i + 1, 0))) {
				try {
					brd.Init (int.Parse (GetDataByRowAndCol (i + 1, 0)), GetDataByRowAndCol (i + 1, 1), int.Parse (GetDataByRowAndCol (i + 1, 2)),
						int.Parse (GetDataByRowAndCol (i + 1, 3)), GetDataByRowAndCol (i + 1, 4), GetDataByRowAndCol (i +1, 5),
						GetDataByRowAndCol (i + 1, 6), int.Parse (GetDataByRowAndCol (i + 1, 7)),
						int.Parse (GetDataByRowAndCol (i + 1, 8)), float.Parse (GetDataByRowAndCol (i + 1, 9)),
						float.Parse (GetDataByRowAndCol (i + 1, 10)), float.Parse (GetDataByRowAndCol (i +1, 11)), float.Parse (GetDataByRowAndCol (i + 1, 12)),
						int.Parse(GetDataByRowAndCol (i + 1, 13)), int.Parse(GetDataByRowAndCol (i + 1, 14)));
					if (GetDataByRowAndCol (i + 1, 3) == "1") {
						Common.HaveRoleData.Add (brd);
					}
					else if (GetDataByRowAndCol (i + 1, 3) == "0") {
						Common.LockRoleData.Add (brd);
					}
				} catch (System.Exception e) {
					Debug.Log (e.ToString ());
				}
				// This runs after the try, so the record is saved whether or not parsing
				// succeeded.
				PlayerPrefs.SetString (GetDataByRowAndCol (i + 1, 1) + "And" + Common.playerName.ToString (), brd.ToString ());
			}
		}
	}

	//升级数据
	private void GetLvUpData() {
		ReadCsv ("LvUp");
		// Row 1 is indexed directly, so LvUp must have a data row under its header. Only that one
		// row is read.
		if (!string.IsNullOrEmpty (Array [1] [0])) {
			try {
				Common.lvUpData.Init (int.Parse (GetDataByRowAndCol (1, 0)), int.Parse (GetDataByRowAndCol (1, 1)), int.Parse (GetDataByRowAndCol (1, 2)),
					float.Parse (GetDataByRowAndCol (1, 3)), float.Parse (GetDataByRowAndCol (1, 4)), float.Parse (GetDataByRowAndCol (1, 5)), float.Parse (GetDataByRowAndCol (1, 6)));
			} catch (System.Exception e) {
				Debug.Log (e.ToString ());
			}
		}
	}

	//道具数据
	private void GetPropDataFirst() {
		ReadCsv ("Props");
		// Running to Array.Length - 1 with row + 1 visits data rows 1 to Length - 1, so 4 lines
		// give rows 1, 2 and 3. Rows with an empty first cell are skipped.
		for (int row = 0; row < Array.Length - 1; row++) {
			if (!string.IsNullOrEmpty (Array [row + 1] [0])) {
				PropsData propsTmp = new PropsData ();
				try {
					propsTmp.Init (int.Parse (GetDataByRowAndCol (row + 1, 0)), GetDataByRowAndCol (row + 1, 1),
						GetDataByRowAndCol (row + 1, 2), int.Parse (GetDataByRowAndCol (row + 1, 3)),
						GetDataByRowAndCol (row + 1, 4), int.Parse (GetDataByRowAndCol(row + 1, 5)));
					Common.propsData.Add (propsTmp);
					PlayerPrefs.SetString (Common.playerName + "And Props" + GetDataByRowAndCol (row + 1, 1), propsTmp.ToString ());
				} catch (System.Exception e) {
					Debug.Log (e.ToString ());
				}
			}

		}
	}

	//新手引导数据
	private void GetNewbieGuideData() {
		ReadCsv ("NewbieGuide");
		for (int row = 0; row < Array.Length - 1; row++) {
			if (!string.IsNullOrEmpty (Array [row + 1] [0])) {
				NewbieGuideData newbieTmp = new NewbieGuideData ();
				try {
					newbieTmp.Init (int.Parse (GetDataByRowAndCol (row + 1, 0)), GetDataByRowAndCol (row + 1, 1),
						GetDataByRowAndCol (row + 1, 2), GetDataByRowAndCol (row + 1, 3), int.Parse (GetDataByRowAndCol(row + 1, 4)));
					Common.newnieData.Add (newbieTmp);
				} catch (System.Exception e) {
					Debug.Log (e.ToString ());
				}
			}
		}
	}

	//点赞魔塔数据
	private void GetShellData() {
		ReadCsv ("ShellData");
		for (int row = 0; row < Array.Length - 1; row++) {
			if (!string.IsNullOrEmpty (Array[row + 1] [0])) {
				List<int> itemList = new List<int> ();
				ShellData sd = new ShellData ();
				// Column 5 is a colon-separated list of integers with empty pieces dropped, so
				// "10:20:" gives [10, 20]. This loader has no try, so a non-numeric cell throws
				// out to the caller.
				string[] tmpStr = GetDataByRowAndCol (row + 1, 5).Split (':');
				for (int i = 0; i < tmpStr.Length; i++) {
					if (!string.IsNullOrEmpty (tmpStr [i])) {
						itemList.Add (int.Parse (tmpStr [i]));
					}
				}
				sd.Init (int.Parse (GetDataByRowAndCol (row + 1, 0)), GetDataByRowAndCol (row + 1, 1),
					int.Parse (GetDataByRowAndCol (row + 1, 2)), GetDataByRowAndCol (row + 1, 3),
					GetDataByRowAndCol (row + 1, 4), itemList,
					int.Parse (GetDataByRowAndCol (row + 1, 6)),
					int.Parse (GetDataByRowAndCol (row + 1, 7)));
				Common.shellData.Add (sd);
				// Each shell row gets one flag, seeded to 0 when absent. shellIsFirst gains one
				// entry per shellData entry, so the two lists stay index-aligned.
				string pfName = Common.playerName + "And Shell" + GetDataByRowAndCol (row + 1, 1);
				if (PlayerPrefs.HasKey (pfName)) {
					Common.shellIsFirst.Add (PlayerPrefs.GetInt (pfName));
				} else {
					PlayerPrefs.SetInt (pfName, 0);
					Common.shellIsFirst.Add (0);
				}
			}

		}
	}

	private void ReadCsv(string fileName) {
		Array = null;
		// The asset must exist, because a missing one leaves textAsset null.
		TextAsset textAsset = Resources.Load ("DataCvs/" + fileName, typeof(TextAsset)) as TextAsset;
		textAsset.text.TrimEnd ();
		char[] split = new char[] { '\r', '\n' };
		// Splitting on both '\r' and '\n' with RemoveEmptyEntries drops blank lines and handles
		// CRLF endings. Fields are split on plain commas with no quoting.
		string[] lines = textAsset.text.Split (split, System.StringSplitOptions.RemoveEmptyEntries);
		Array = new string[lines.Length][];

		for(int i = 0; i < lines.Length; i++ ){
			if (!string.IsNullOrEmpty (lines[i].ToString())) {
				Array [i] = lines [i].Split (',');
			}
		}
	}

	private string GetDataByRowAndCol(int nRow, int nCol)
	{
		// Out-of-range rows or columns give an empty string instead of throwing: with 3 rows, nRow
		// 3 gives "".
		if (Array.Length <= 0 || nRow >= Array.Length )
		{
			return string.Empty;
		}

		if (nCol >= Array[nRow].Length)
		{
			return string.Empty;
		}

		return Array[nRow][nCol];
	}

	//通过物品id和Name获取属性
	private string GetDataByIdAndName(int nId, string strName)
	{
		if (Array.Length <= 0)
		{
			return string.Empty;
		}

		// This finds the first data row whose column 0 equals nId as text, then the column whose
		// row-0 header equals strName. A header "Id,Name,Cost" and a row "3,a,50" give "50" for
		// (3, "Cost"), and "" is returned when either is not found.
		int nRow = Array.Length;
		int nCol = Array[0].Length;

		for (int i = 1; i < nRow; i++)//从1开始
		{
			string strId = nId.ToString();

			if (Array[i][0] == strId)
			{
				for (int j = 0; j < nCol; j++)
				{
					if (Array[0][j] == strName)
					{
						return Array[i][j];
					}
				}
			}
		}

		return string.Empty;
	}

}
