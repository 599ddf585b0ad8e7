/*
 * Drops the object toward y = 0 at 0.4 units per frame once the player's x passes its x minus 8.
 */
using UnityEngine;
using System;

public class SpiderCtrl : MonoBehaviour {
	
	private Transform player;
	
	private bool canDrop;

	private float tsY;

	System.Random ran = new System.Random();
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable(){

		canDrop = true;

		// Next(0,200) gives 0–199, so tsY runs from 0 to 1.99; the fall stops once y drops below
		// tsY + 0.5, for example below 1.7 when tsY is 1.2.
		tsY = ran.Next(0,200)/100f;

	}
	
	// Update is called once per frame
	void Update () {
		
		if(player ==null){
			
			player = GameObject.Find("Player").transform;
			
		}else if(player.position.x>transform.position.x-8 && canDrop){
			
			Anim();
			
		}
		
	}
	
	void Anim(){
		
		transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,0,transform.position.z),0.4f);
		
		if(transform.position.y<tsY+0.5f){
			
			canDrop = false;
			
		}
		
	}
}
