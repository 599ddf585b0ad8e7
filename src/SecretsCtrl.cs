/*
 * Drives a menu button that opens a secrets dialog with four link buttons; each link opens an
 * external page and logs the click through Common.myTalkingData. While active it also animates two
 * children. "Thump" rocks back and forth every frame. "Eye" flashes on for half a second about
 * every two seconds and spawns a pooled heart both when it appears and when it hides. Start
 * depends on finding the ObjectPool, the audio source and dialog two parents up, and every named
 * child.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SecretsCtrl:MonoBehaviour
{
	ObjectPool op;
	AudioSource btnsound;

	Transform stDialog;

	Button myBtn;
	Button close;
	Button youyaoqi;
	Button tengxundm;
	Button dongmanzhijia;
	Button weibo;

	Transform thump;
	Transform eye;
	float eyeEffectTime;

	float thumpRotate;

	private CommonFunction cf = new CommonFunction();

	void Start()
	{
		op = GameObject.Find ("ObjectPool").GetComponent<ObjectPool> ();

		// The null checks keep any reference already set and only look it up otherwise; both the
		// sound and the dialog live two levels above this button.
		btnsound = btnsound != null ? btnsound : transform.parent.parent.GetComponent<AudioSource> ();
		stDialog = stDialog != null ? stDialog : transform.parent.parent.FindChild ("SecretsDialog");

		myBtn = myBtn != null ? myBtn : transform.GetComponent<Button> ();
		// All five buttons share OnButtonDown and react on press; assignment replaces any earlier
		// handler.
		EventTriggerListener.Get (myBtn.gameObject).onDown = OnButtonDown;

		close = close != null ? close : stDialog.FindChild("Close").GetComponent<Button>();
		EventTriggerListener.Get (close.gameObject).onDown = OnButtonDown;

		youyaoqi = youyaoqi != null ? youyaoqi : stDialog.FindChild("YouYaoQi").GetComponent<Button>();
		EventTriggerListener.Get (youyaoqi.gameObject).onDown = OnButtonDown;

		tengxundm = tengxundm != null ? tengxundm : stDialog.FindChild("TengXunDongMan").GetComponent<Button>();
		EventTriggerListener.Get (tengxundm.gameObject).onDown = OnButtonDown;

		dongmanzhijia = dongmanzhijia != null ? dongmanzhijia : stDialog.FindChild("DongManZhiJia").GetComponent<Button>();
		EventTriggerListener.Get (dongmanzhijia.gameObject).onDown = OnButtonDown;

		weibo = weibo != null ? weibo : stDialog.FindChild("WeiBo").GetComponent<Button>();
		EventTriggerListener.Get (weibo.gameObject).onDown = OnButtonDown;

		thump = transform.FindChild ("Thump");
		eye = transform.FindChild ("Eye");
		eyeEffectTime = 0;

		// Degrees per frame around z, so the rocking speed follows the frame rate.
		thumpRotate = 0.5f;
	}

	void Update()
	{
		eyeEffectTime +=Time.deltaTime;
		// The eye stays active during the 0.5 s coroutine, which blocks a restart. The coroutine
		// then hides it and zeroes the timer, so one cycle lasts about 2.5 s and yields two
		// hearts.
		if(eyeEffectTime > 2 && !eye.gameObject.activeSelf)
		{
			eye.gameObject.SetActive(true);
			CreatHeart();
			StartCoroutine(EyeEffectLate());
		}

		//心跳开始

		thump.Rotate(new Vector3(0,0,thumpRotate));
		// rotation.z is a quaternion component, not an angle: for a pure z rotation it equals
		// sin(angle/2), so ±0.1 is about ±11.5 degrees, past which the step direction flips.
		if(thump.rotation.z > 0.1f || thump.rotation.z < -0.1f)
		{
			thumpRotate = - thumpRotate;
		}
	}

	IEnumerator EyeEffectLate()
	{
		yield return new WaitForSeconds(0.5f);

		CreatHeart();
		eye.gameObject.SetActive(false);
		eyeEffectTime =0;
	}

	void OnButtonDown(GameObject go)
	{
		// Clicks are ignored unless the global button state is CanUse.
		if(Common.buttonSate == Common.ButtonSate.CanUse)
		{
			if(go == myBtn.gameObject)
			{
				cf.AudioPlay(btnsound,"Sound");
				stDialog.gameObject.SetActive(true);

				// This uses the overload that takes the scene from Common.uiIndex; the link
				// buttons pass the dialog's name as the scene instead.
				Common.myTalkingData.OnButtonClick("女神的秘密");
			}

			if( go == close.gameObject)
			{
				cf.AudioPlay(btnsound,"Sound");
				stDialog.gameObject.SetActive(false);
			}

			if( go == youyaoqi.gameObject)
			{
				cf.AudioPlay(btnsound,"Sound");
				Application.OpenURL("http://comic-site-one.example/comic/info.html");

				Common.myTalkingData.OnButtonClick("有妖气","女神的秘密");
			}

			if( go == dongmanzhijia.gameObject)
			{
				cf.AudioPlay(btnsound,"Sound");
				Application.OpenURL("http://comic-site-two.example/info/comic.html");

				Common.myTalkingData.OnButtonClick("动漫之家","女神的秘密");
			}

			if( go == tengxundm.gameObject)
			{
				cf.AudioPlay(btnsound,"Sound");
				Application.OpenURL("http://comic-site-three.example/Comic/ComicInfo");

				Common.myTalkingData.OnButtonClick("腾讯动漫","女神的秘密");
			}

			if( go == weibo.gameObject)
			{
				cf.AudioPlay(btnsound,"Sound");
				Application.OpenURL("http://social-site.example/comic-account");

				Common.myTalkingData.OnButtonClick("新浪微博","女神的秘密");
			}
		}
	}

	//生成心形方法
	void CreatHeart()
	{
		GameObject go = op.GetObjectForType("SecretsHeart", false);
		go.transform.SetParent(transform);
		go.transform.localPosition = eye.localPosition;
		// The heart is placed at the eye's local position under this transform and starts at zero
		// scale so it grows in.
		go.transform.localScale = Vector3.zero;
	}
}
