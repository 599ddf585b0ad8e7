using UnityEngine;

public class BtnCDeft : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
    }
    void OnEnable()
    {
    }
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A fixed 0.1 degrees per frame, so the spin speed follows the frame rate.
        this.transform.Rotate(new Vector3(0,0,0.1f));
	}
}
