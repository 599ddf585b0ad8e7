/*
 * Animates this object's Image by stepping back and forth through a shared sprite array, moving
 * one frame after more than 0.15 seconds have built up.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CoinsCtrl : MonoBehaviour {

    private Image mri;
    private int current, step = 1;
    private float fps;

    void OnEnable()
    {
        
    }

    // Use this for initialization
    void Start ()
    {
        mri = transform.GetComponent<Image>();
    }
	// Update is called once per frame
	void Update () 
    {
        fps += Time.deltaTime;
        if (fps > 0.15f)
        {
            fps = 0;
            // Reverses direction at either end so the index ping-pongs; with four sprites it runs
            // 0,1,2,3,2,1,0,1.
            if (current == Common.coinsSP.Length - 1 && step == 1)
            {
                step = -step;
            }
            else if (current == 0 && step == -1)
            {
                step = -step;
            }
            current += step;
            // The object's name picks which sprite set is shown.
            if (transform.name.Contains("coins"))
            {
                mri.sprite = Common.coinsSP[current];
            }
            if (transform.name.Contains("YinBi"))
            {
                mri.sprite = Common.yinbiSP[current];
            }
        }
	}
}
