using System;
using UnityEngine;

public class Nitro : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,60,0,Space.World);
		// Each axis gets its own random draw, so every frame the scale jitters independently in x,
		// y and z between 0.07 and 0.13.
		transform.localScale = new Vector3(0.1f+UnityEngine.Random.value*0.06f-0.03f, 0.1f+UnityEngine.Random.value*0.06f-0.03f, 0.1f+UnityEngine.Random.value*0.06f-0.03f);
	}
}
