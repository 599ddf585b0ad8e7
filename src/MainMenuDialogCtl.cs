/*
 * Runs the title panel: it wires the Begin and Set buttons, sweeps a logo shine across, and starts
 * music through MusicInit. On the first Init after launch the panel stays up. On any later Init it
 * shows SCMenu and Top and hides itself at once, which is the same switch Begin makes on click.
 * Set dims this panel and shows the settings dialog in place of both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuDialogCtl : MonoBehaviour {

	CommonFunction cf = new CommonFunction ();
	
	private Button begin;
	private Button set;

	private Transform scMenu;
	private Transform top;

	private RectTransform logoEffect;
	private SetDialogControl setDialogCtl;

	private AudioSource btnAudios;

	Color color = new Color(0.4f,0.4f, 0.4f, 1);
	// Use this for initialization
	void Start () {
		Init ();
	}

	public void Init() {
		begin = transform.FindChild ("Begin").GetComponent<Button> ();
		set = transform.FindChild ("Set").GetComponent<Button> ();
		EventTriggerListener.Get (begin.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get (set.gameObject).onClick = OnButtonClick;

		scMenu = scMenu != null ? scMenu : transform.parent.FindChild ("SCMenu");
		top = top != null ? top : transform.parent.FindChild ("Top");

		logoEffect = transform.FindChild ("GameLogo/Effect").GetComponent<RectTransform> ();
		setDialogCtl = setDialogCtl != null ? setDialogCtl : transform.FindChild ("SetDialog").GetComponent<SetDialogControl> ();

		if (Common.isFirstLoad) {
			Common.isFirstLoad = false;
		} else {
			top.gameObject.SetActive (true);
			scMenu.gameObject.SetActive (true);
			this.gameObject.SetActive (false);
		}

		btnAudios = btnAudios != null ? btnAudios : transform.parent.GetComponent<AudioSource> ();
		Camera.main.GetComponent<MusicInit> ().Init ();
	}

	void Update () {
		logoEffect.anchoredPosition3D = Vector3.MoveTowards (logoEffect.anchoredPosition3D, new Vector3 (400, 0, 0), Time.deltaTime * 600);

		// MoveTowards lands exactly on the target, so the equality holds. At 600 units per second
		// the shine crosses the 800 units in about 1.33 s and then jumps back to -400.
		if (logoEffect.anchoredPosition3D.x == 400) {
			logoEffect.anchoredPosition3D = new Vector3(-400, 0, 0);
		}
	}

	private void OnButtonClick(GameObject go) {
		// Clicks are ignored unless the button state is CanUse.
		if (Common.buttonSate == Common.ButtonSate.CanUse) {
			if (go == set.gameObject) {
				cf.AudioPlay (btnAudios, "Sound");
				setDialogCtl.Init ();
				transform.GetComponent<Image> ().color = color;
				setDialogCtl.gameObject.SetActive (true);
				set.gameObject.SetActive (false);
				begin.gameObject.SetActive (false);
				Common.myTalkingData.OnButtonClick ("设置", "游戏首页");
			}
			if (go == begin.gameObject) {
				cf.AudioPlay (btnAudios, "Sound");
				scMenu.gameObject.SetActive (true);
				top.gameObject.SetActive (true);
				this.gameObject.SetActive (false);
				Common.uiIndex = UIIndex.NORMAL;
				Common.myTalkingData.OnButtonClick ("开始游戏", "游戏首页");
			}
		}
	}
}
