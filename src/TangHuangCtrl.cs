using UnityEngine;
using UnityEngine.UI;

public class TangHuangCtrl : MonoBehaviour {

	private Image myra;
	
	private Sprite mytd;
	
	// Use this for initialization
	void Awake () {
		
		myra = transform.GetComponent<Image>();
		
		mytd = Resources.Load<Sprite>("Animation/TanHuang/2");
		
	}
	
	/// <summary>
	/// Every enable restores the loaded sprite, undoing any change made while it was active.
	/// </summary>
	void OnEnable(){
		
		myra.sprite = mytd;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
