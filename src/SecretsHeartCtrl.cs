/*
 * Animates one pooled heart: it drifts right and up with rising vertical speed, grows from zero to
 * full scale, then fades and hands itself back to the ObjectPool. OnEnable resets speed, scale,
 * color and the fade clock so a reused heart replays from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretsHeartCtrl:MonoBehaviour
{
	ObjectPool op;

	Image myImage;

	private float ySpeed;
	private float xSpeed;
	private float ySpeedOffset;
	private float scaleOffset;

	private Color startColor = new Color(1, 1f, 1f, 1);
	private Color endColor = new Color(1, 1f, 1f, 0);
	private float duration = 1.0F;
	private float fadeTime;

	void Awake()
	{
		op = GameObject.Find ("ObjectPool").GetComponent<ObjectPool> ();
		ySpeedOffset = 0.01f;
		scaleOffset = 0.03f;
		myImage = transform.GetComponent<Image> ();
	}

	void OnEnable()
	{
		xSpeed = 1f;
		ySpeed = 0.3f;
		transform.localScale = Vector3.zero;
		myImage.color = Color.white;
		fadeTime = 0f;
	}

	void Start()
	{

	}

	void Update()
	{
		transform.Translate(Vector3.right * Time.deltaTime * xSpeed);
		transform.Translate(Vector3.up * Time.deltaTime * ySpeed);
		
		// Added per frame, so at 60 fps ySpeed climbs from 0.3 to about 0.9 within one second.
		ySpeed += ySpeedOffset;
		
		// At 0.03 per frame from zero, the scale reaches 1.02 on the 34th frame, and fading begins
		// after that.
		if(transform.localScale.x < 1)
		{
			transform.localScale = new Vector3(transform.localScale.x + scaleOffset,transform.localScale.y + scaleOffset,transform.localScale.z + scaleOffset);
		}
		else
		{
			ColorAnim();
			if(myImage.color.a < 0.1f)
			{
				op.AddPoolObject(gameObject);
			}
		}
	}

	//变色动画
	void ColorAnim()
	{
		// The fade runs on the heart's own clock from full scale, so it starts from white.
		// The heart returns to the pool once alpha drops below 0.1.
		fadeTime += Time.deltaTime;
		// With duration 1, t climbs from 0 to 1 over one second and alpha is 1 − t. Alpha
		// therefore passes 0.1 at about 0.9 s, and the heart is pooled before PingPong turns back.
		float t = Mathf.PingPong(fadeTime, duration) / duration;
		myImage.color = Color.Lerp(Color.white, endColor, t);
	}
}
