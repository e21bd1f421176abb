/*
 * Lights one light at a time, moving to the next every switchTime seconds and wrapping to the
 * first. All lights start off, so none is lit before the first switch.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {
    public Light[] lightArray;
    public float switchTime;
    private float timer;
    private int currentLight;
	// Use this for initialization
	void Start () {
        for(int i = 0; i < lightArray.Length; i++){
            lightArray[i].enabled=false;
        }
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if(timer > switchTime){
            timer = 0;
            lightArray[currentLight].enabled=false;
            currentLight = (currentLight+1)%lightArray.Length;
            lightArray[currentLight].enabled = true;
        }
	}
}
