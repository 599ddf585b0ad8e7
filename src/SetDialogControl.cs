/*
 * Runs the settings dialog. It wires its Close, About and team-panel Close buttons, sets the music
 * and sound toggles from Common.basePlayerData, and saves changes back when a toggle is clicked.
 * Closing restores the parent's background color, hides the dialog and shows the sibling "Set" and
 * "Begin" objects again. Each saved change writes the whole player record to PlayerPrefs under
 * Common.playerName.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDialogControl : MonoBehaviour {

	Button close;

	Transform music;
	Transform sound;
	Toggle musicTg;
	Toggle soundTg;
	Texture2D tickOnTx;
	Texture2D tickOffTx;
	Color	  colorTickon = new Color (0.509f,0.392f,0.705f,1);
	float offPositionX = -90.0f;
	float onPositionX = 90.0f;
	
	AudioSource bmgMusic;
	AudioSource btnSound;

	Transform set;
	Transform begin;

	Transform team;
	Button teamClose;
	Button aboutBtn;

	private CommonFunction cf = new CommonFunction();

	void Start () {
		Init ();
	}

	/// <summary>
	/// Can run more than once: existing references are kept, and listener assignment replaces
	/// earlier handlers rather than adding to them.
	/// </summary>
	public void Init()
	{
		close = close != null ? close : transform.FindChild ("Close").GetComponent<Button> ();
		// Close reacts on click, while About and the team Close react on press.
		EventTriggerListener.Get (close.gameObject).onClick = OnButtonClick;

		music = music != null ? music : transform.FindChild ("Music");
		sound = sound != null ? sound : transform.FindChild ("Sound");
		bmgMusic = bmgMusic != null ? bmgMusic : Camera.main.GetComponent<AudioSource>();
		btnSound = btnSound != null ? btnSound : transform.parent.parent.GetComponent<AudioSource>();
		musicTg = musicTg != null ? musicTg : music.FindChild("Toggle").GetComponent<Toggle>();
		soundTg = soundTg != null ? soundTg : sound.FindChild("Toggle").GetComponent<Toggle>();

		aboutBtn = aboutBtn != null ? aboutBtn : transform.FindChild("About").GetComponent<Button>();
		EventTriggerListener.Get(aboutBtn.gameObject).onDown = OnButtonClick;

		team = team != null ? team : transform.parent.FindChild("Team");
		teamClose = teamClose != null ? teamClose : team.FindChild("Close").GetComponent<Button>();
		EventTriggerListener.Get (teamClose.gameObject).onDown = OnButtonClick;

		set = transform.parent.FindChild ("Set");
		begin = transform.parent.FindChild ("Begin");
		
		// Only 1 counts as on; any other stored value leaves the toggle off.
		if (Common.basePlayerData.IsMusic == 1)
		{
			musicTg.isOn = true ;
		}else
		{
			musicTg.isOn = false ;
		}

		if (Common.basePlayerData.IsSound == 1)
		{
			soundTg.isOn = true ;
		}else
		{
			soundTg.isOn = false;
		}
	}

	void Update () {
	
	}

	void OnButtonClick(GameObject go)
	{
		if(go == close.gameObject)
		{
			Common.ButtonIsUse(true);
			//背景色
			transform.parent.GetComponent<Image> ().color = Color.white;
			
			gameObject.SetActive(false);
			// The button sound sits on an ancestor two levels up, so it still plays after this
			// dialog is hidden.
			cf.AudioPlay(btnSound, "Sound");
			set.gameObject.SetActive(true);
			begin.gameObject.SetActive(true);
			
		}

		
		if(go == aboutBtn.gameObject)
		{
			cf.AudioPlay(btnSound,"Sound");
			team.gameObject.SetActive(true);
		}
		
		if(go == teamClose.gameObject)
		{
			team.gameObject.SetActive(false);
			cf.AudioPlay(btnSound,"Sound");

		}
	}

	public void MusicToggleClick()
	{
		if(!musicTg.isOn)
		{
			Common.basePlayerData.IsMusic = 0;
			// Both branches save the full player record serialized by ToString; they differ only
			// in the flag value written.
			PlayerPrefs.SetString(Common.playerName,Common.basePlayerData.ToString());
			// The audio calls come after the flag has been written and saved.
			cf.AudioPlay(bmgMusic, "Music");
			cf.AudioPlay(btnSound, "Sound");
		}else
		{
			Common.basePlayerData.IsMusic = 1;
			PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
			cf.AudioPlay(bmgMusic, "Music");
			cf.AudioPlay(btnSound, "Sound");
		}
	}

	public void SoundToggleClick()
	{
		if(!soundTg.isOn)
		{
			// Same pattern as the music toggle, but only the button sound is played.
			Common.basePlayerData.IsSound = 0;
			PlayerPrefs.SetString(Common.playerName,Common.basePlayerData.ToString());
			cf.AudioPlay(btnSound, "Sound");
		}else
		{
			Common.basePlayerData.IsSound = 1;
			PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());	
			cf.AudioPlay(btnSound, "Sound");
		}
	}
}
