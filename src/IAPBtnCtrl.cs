/*
 * Forwards a press on the child "Button" to the IosBuyCtrl two levels up, passing this object's
 * own name as the product index, so the name must be "0" to "3".
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPBtnCtrl : MonoBehaviour {

	private IosBuyCtrl ibc;
	private Button mbtn; 
	// Use this for initialization
	void Start () {
		ibc = transform.parent.parent.GetComponent<IosBuyCtrl> ();
		mbtn = transform.FindChild ("Button").GetComponent<Button> ();

		EventTriggerListener.Get (mbtn.gameObject).onDown = OnButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnButtonClick(GameObject go) {
		if (go == mbtn.gameObject) {
			ibc.BuyCommdity ( this.transform.name );
		}
	}
}
