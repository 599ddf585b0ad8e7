/*
 * Resets the game, player and death states, then loads the scene named in Common.loadName
 * asynchronously while Update mirrors its progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	private Text progressText;
	private Image progressPic;
	private AsyncOperation async;

	private int progress;
	// Use this for initialization
	void Start () {
		progressPic = progressPic != null ? progressPic : transform.FindChild ("BG/ProgressBG/Image").GetComponent<Image> ();
		progressText = transform.FindChild ("BG/ProgressBG/ProgressCount").GetComponent<Text> ();
		StartCoroutine ( loadScene () );
	}

	IEnumerator loadScene(){
		Common.gameState = Common.GameState.Init;

		Common.playerState = Common.PlayerState.Run;
		Common.deathState = Common.DeathState.defaul;
		async = Application.LoadLevelAsync (Common.loadName);
		yield return async;
	}

	// Update is called once per frame
	void Update () {
		// A progress of 0.45 shows "45%" and fills the bar by 0.45.
		progress = (int)(async.progress * 100);

		progressText.text = progress + "%";
		progressPic.fillAmount = async.progress;
	}
}
