/*
 * Each frame advances the night clock, then checks for coma, sobriety, the end of the night and
 * hostility, and each of these can load a scene through the SceneChanger. The clock starts when
 * the entrance trigger reports that the player has entered. Minutes and seconds are kept as
 * statics.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour {
    public static int EndTime = 300;
    private float currentTime;
    public static int seconds;
    public static int minutes;
    public GameObject entrance;
    private float startTime;
    private bool started = false;
    public SceneChanger changer;
	// Use this for initialization
	void Start () {
        startTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateTime();
        CheckDrunkness();
        CheckNightFinished();
        if(PlayerStatus.hostility >= 1){
            changer.openThrownOutScene();
        }
	}

    void UpdateTime()
    {
        if(entrance.GetComponent<EntranceScript>().started == true && started == false)
        {
            startTime = Time.time;
			started = true;
        } else if(started == true){
			currentTime = Time.time - startTime;
	        // The int cast binds to currentTime before the division, so 125.7 seconds gives
	        // minutes 2 and seconds 5.
	        minutes = (int) currentTime / 60;
	        seconds = (int) currentTime % 60;	
		}
    }

	void CheckNightFinished(){
		// EndTime counts seconds, so the default 300 ends the night five minutes after the player
		// enters.
		if(currentTime > EndTime)
		{
			changer.openWinScene();
		}		
	}

	void CheckDrunkness(){
        if (PlayerStatus.drunkStatus == PlayerStatus.Drunkness.Coma){
            changer.openComaScene();
        }else if (PlayerStatus.drunkStatus == PlayerStatus.Drunkness.Sober && currentTime > 120)
        {
            changer.openSoberScene();
        }
    }
}
