/*
 * Runs a conversation menu whose number of answers grows with the drunk level. interact takes
 * control from the first-person controller, and each answer closes the menu and gives control
 * back. Update moves the menu on the same random walk as the barkeeper's. With isIzzy set, the
 * answers also move a drink counter: reaching izzyTimesToDrink loads the win scene, while the last
 * answer plays a beat and loads the lose scene two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Dialog : MonoBehaviour {

    /// <summary>
    /// Bounds for the menu area's top-left corner in screen pixels.
    /// </summary>
    private float randomXMin = 20;
    private float randomXMax = Screen.width - 50;
    private float randomYMin = 20;
    private float randomYMax = Screen.height - 50;
    private float directionX = 1;
    private float directionY = 1;

    /// <summary>
    /// Largest step per frame along each axis, set in interact to the drunk level times 5.
    /// </summary>
    public float dialogSpeed;

    private int random;
    private bool showDialog;

    private float randomX;

    private float randomY;
    
    public bool isIzzy;
    
    /// <summary>
    /// Money charged by the fourth answer to buy Izzy a drink.
    /// </summary>
    public int izzyDrinkPrice = 5;

    /// <summary>
    /// Paid purchases minus refusals and unpaid attempts, never below 0.
    /// </summary>
    private int izzyDrinkStatus = 0;

    public GirlBehaviour Izzy;

    public int izzyTimesToDrink = 3;

    public bool lost;

    public bool getAlkohol;

    public string gespraechsPartner;

    /// <summary>
    /// Set during the OnGUI pass when the third and later answers are drawn. While it is true,
    /// Update turns the rotation angles.
    /// </summary>
    private bool drunkMedium;

    public string[] antworten;

    /// <summary>
    /// Needs at least six entries, because OnGUI and Update use indexes 0 to 5.
    /// </summary>
    public int[] drunkRotations;
    private Vector3 pivotPoint;

    private float drunkLevelPlatzhalter;

    public PlayerStatus izzyDrink;
    public UnityStandardAssets.Characters.FirstPerson.FirstPersonController playerController;

    public SceneChanger sceneChanger;

	// Use this for initialization
	void Start () {
        // The walk starts at a random point inside the bounds.
        randomX = UnityEngine.Random.Range(randomXMin,randomXMax);
        randomY =  UnityEngine.Random.Range(randomYMin, randomYMax);
        random = UnityEngine.Random.Range(1, 100);

        drunkLevelPlatzhalter = PlayerStatus.drunkValue;

        
    }

    // Update is called once per frame
    void Update () {
       
        // While the corner is in bounds and no turn is drawn (30, 60 or 90), x moves 0 to 0.99
        // times dialogSpeed; otherwise the direction flips and the corner is clamped.
        if (randomX <= randomXMax && randomX >= randomXMin && random % 30 != 0)
        {
            randomX = randomX + ((UnityEngine.Random.Range(0, 100) / 100f) * directionX*dialogSpeed);
            random = UnityEngine.Random.Range(1, 100);

            // Entry 0 turns one degree per frame, and entries 1 to 5 turn two degrees per frame in
            // alternating directions.
            if (drunkMedium)
            {
                drunkRotations[0] = drunkRotations[0] + 1;
                drunkRotations[1] = drunkRotations[1] - 2;
                drunkRotations[2] = drunkRotations[2] + 2;
                drunkRotations[3] = drunkRotations[3] - 2;
                drunkRotations[4] = drunkRotations[4] + 2;  
                drunkRotations[5] = drunkRotations[5] - 2;
            }

        }
        else
        {
            random = UnityEngine.Random.Range(1, 100);
            directionX = directionX * -1f;

            if (randomX > randomXMax)
            {
                randomX = randomXMax;
            }
            else if (randomX < randomXMin)
            {
                randomX = randomXMin;
            }
        }

        if (randomY <= randomYMax && randomY >= randomYMin && random % 30 != 0)
        {
            randomY = randomY + ((UnityEngine.Random.Range(0, 100) / 100f) * directionY*dialogSpeed);
            random = UnityEngine.Random.Range(1, 100);
        }
        else
        {
            random = UnityEngine.Random.Range(1, 100);
            directionY = directionY * -1f;

            if (randomY > randomYMax)
            {
                randomY = randomYMax;
            }
            else if (randomY < randomYMin)
            {
                randomY = randomYMin;
            }
        }
    }

    void OnGUI()
    {
        // Read on every GUI pass, even with the menu closed, so interact sees the latest level.
        drunkLevelPlatzhalter = PlayerStatus.drunkValue;
        if (showDialog)
        {
            // At 0.2 or less the menu is pinned at (100, 100) instead of drifting.
            if (drunkLevelPlatzhalter <= 0.2)
            {
                randomX = 100;
                randomY = 100;
            }

            drunkMedium = false;
            GUILayout.BeginArea(new Rect(randomX, randomY, 300, 300));
            GUILayout.Label(gespraechsPartner);
            // Rotations stack on GUI.matrix, so each button also carries the turns applied above
            // it.
            GUIUtility.RotateAroundPivot(drunkRotations[0], pivotPoint);
            // The first answer only closes the dialog; the second also clears getAlkohol.
            if (GUILayout.Button(antworten[0]))
            {
                showDialog = false;
                playerController.enabled = true;
                playerController.changeCursorLock(true);
                if(isIzzy)
                {
                    Izzy.talkToIzzy(false);
                }
            }
            GUIUtility.RotateAroundPivot(drunkRotations[1], pivotPoint);
            if (GUILayout.Button(antworten[1]))
            {
                getAlkohol = false;
                showDialog = false;
                playerController.enabled = true;
                playerController.changeCursorLock(true);
                if(isIzzy)
                {
                    Izzy.talkToIzzy(false);
                }
            }

            // Answers shown by drunk level: 2 up to 0.2, 4 above 0.2, 5 above 0.5 and 6 above 0.7.
            // For example, at 0.6 the first five answers appear.
            if (drunkLevelPlatzhalter > 0.2)
            {
                drunkMedium = true;
                GUIUtility.RotateAroundPivot(drunkRotations[2], pivotPoint);
                if (GUILayout.Button(antworten[2]))
                {
                    getAlkohol = false;
                    showDialog = false;
                    playerController.enabled = true;
                    playerController.changeCursorLock(true);
                    if (isIzzy)
                    {

                        // This answer counts as a refusal and lowers the counter by one, but not
                        // below 0.
                        if(izzyDrinkStatus > 0)
                        {
                            izzyDrinkStatus -= 1;
                        }

                        Izzy.talkToIzzy(false);
                    }
                }
                GUIUtility.RotateAroundPivot(drunkRotations[3], pivotPoint);
                if (GUILayout.Button(antworten[3]))
                {
                    getAlkohol = false;
                    showDialog = false;
                    playerController.enabled = true;
                    playerController.changeCursorLock(true);
                    if (isIzzy)
                    {
                        
                        // Buying a drink: if LooseMoney leaves notEnoughMoney set, the counter
                        // drops instead of rising.
                        izzyDrink.LooseMoney(izzyDrinkPrice);


                        if (izzyDrink.notEnoughMoney)
                        {
                            if(izzyDrinkStatus > 0)
                            {
                                izzyDrinkStatus -= 1;
                            }
                        }
                        else
                        {
                            izzyDrinkStatus += 1;
                        }

                        Izzy.talkToIzzy(false);
                    }
                }
                if (drunkLevelPlatzhalter > 0.5)
                {
                    // From here the pivot moves off the zero vector and keeps that value for later
                    // draws.
                    pivotPoint = new Vector3(0, 10, 20);
                    GUIUtility.RotateAroundPivot(drunkRotations[4], pivotPoint);
                    if (GUILayout.Button(antworten[4]))
                    {
                        getAlkohol = false;
                        showDialog = false;
                        playerController.enabled = true;
                        playerController.changeCursorLock(true);
                        if (isIzzy)
                        {

                            if (izzyDrinkStatus > 0)
                            {
                                izzyDrinkStatus -= 1;
                            }

                            
                                Izzy.talkToIzzy(false);
                        }
                    }
                    if (drunkLevelPlatzhalter > 0.7)
                    {
                        GUIUtility.RotateAroundPivot(drunkRotations[5], pivotPoint);
                        if (GUILayout.Button(antworten[5]))
                        {
                            // With isIzzy set, playBeat runs and waitForAnimation loads the lose
                            // scene; otherwise only getAlkohol is cleared.
                            if (isIzzy)
                            {
                                Izzy.playBeat();
                                StartCoroutine(waitForAnimation());
                            }

                            else
                            {
                                getAlkohol = false;
                            }
                            showDialog = false;
                            playerController.enabled = true;
                            playerController.changeCursorLock(true);
                        }
                    }
                }
            }


            GUILayout.EndArea();
        }

        // Checked on every GUI pass, so the win scene loads as soon as the net count equals
        // izzyTimesToDrink.
        if(izzyDrinkStatus == izzyTimesToDrink){
            sceneChanger.openIzzyWinScene();
        }
    }

    /// <summary>
    /// PlayerInteraction calls this when the hit object has no Barkeeper. The speed uses the level
    /// read in the last OnGUI pass, or in Start. For example, a level of 0.4 gives a speed of 2.
    /// </summary>
    public void interact()
    {
        playerController.changeCursorLock(false);
        playerController.enabled = false;
        if (isIzzy)
        {
            Izzy.talkToIzzy(true);
        }
        showDialog = true;
        dialogSpeed = drunkLevelPlatzhalter * 10 / 2;
        drunkMedium = false;
        for (int i = 0; i < drunkRotations.Length; i++)
        {
            drunkRotations[i] = 0;
        }

    }

    /// <summary>
    /// Waits two seconds of scaled game time and then loads the lose scene.
    /// </summary>
    IEnumerator waitForAnimation()
    {
        yield return new WaitForSeconds(2);
        
            sceneChanger.openIzzyLoseScene();
    }

}
