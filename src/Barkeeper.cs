/*
 * Runs the barkeeper's drink menu. PlayerInteraction calls interactBarkeeper, which frees the
 * cursor, stops the first-person controller and shows an IMGUI area that Update moves on a random
 * walk at a speed set from the drunk level. Each button charges its price through
 * PlayerStatus.LooseMoney and, if paid, applies a drink and gives control back; without money a
 * warning stays up. From drunkMedium on, the menu adds two answers that raise hostility.
 */
using UnityEngine;

public class Barkeeper : MonoBehaviour {

    /// <summary>
    /// Bounds for the menu area's top-left corner in screen pixels; randomYMin stays 0.
    /// </summary>
    private float randomXMin = 20;
    private float randomXMax = Screen.width - 50;
    private float randomYMin;
    private float randomYMax = Screen.height - 60;
    /// <summary>
    /// Sign of each axis's step, flipped when the corner leaves its bounds or a random turn is
    /// drawn.
    /// </summary>
    private float directionX = 1;
    private float directionY = 1;

    /// <summary>
    /// Largest step per frame along each axis, set to drunk level times 5 when the menu opens, so
    /// at drunk level 0 the menu does not move.
    /// </summary>
    public float dialogSpeed;

    /// <summary>
    /// Holds 1 to 99; a draw of 30, 60 or 90 forces a turn at the next bounds check.
    /// </summary>
    private int random;
    private bool showDialog;

    private float randomX;

    private float randomY;
    
    public bool isIzzy;
    public GirlBehaviour Izzy;
    public bool lost;

    public bool getAlkohol;

    public string gespraechsPartner;

    /// <summary>
    /// Button labels; the index picks the drink in OnGUI: 0 beer, 1 shots, 2 cocktail, 3 wine, 4
    /// nothing.
    /// </summary>
    public string[] antworten;
    /// <summary>
    /// The labels plus two extra answers, shown once the drunk level reaches drunkMedium.
    /// </summary>
    private string[] antwortenDrunk;
    /// <summary>
    /// From drunkMedium on, the drunk label set is drawn; above drunkHard, Update turns the
    /// rotation values.
    /// </summary>
    private float drunkMedium = 0.3f;
    private float drunkHard = 0.6f;

    /// <summary>
    /// One rotation angle per label, reset to 0 on each visit; OnGUI draws with entry 0 only.
    /// </summary>
    private int[] drunkRotations;
    private Vector3 pivotPoint;

    private float drunkLevelPlatzhalter;

    public UnityStandardAssets.Characters.FirstPerson.FirstPersonController playerController;

    public PlayerStatus drinks;

    /// <summary>
    /// Alcohol and volume per drink, passed to PlayerStatus.drink by the matching button.
    /// </summary>
    public float beerAlcohol;
    public float wineAlcohol;
    public float CocktailAlcohol;
    public float shotsAlcohol;

    public float beerVolume;
    public float wineVolume;
    public float CocktailVolume;
    public float shotsVolume;

    /// <summary>
    /// Price per label, in the same order as antworten.
    /// </summary>
    public int[] prices;
	// Use this for initialization
	void Start () {
        randomX = (Screen.width / 3);
        randomY = (Screen.height / 3);
        random = UnityEngine.Random.Range(1, 100);
        drunkRotations = new int[antworten.Length];
        // A length mismatch replaces prices with a zeroed array, so every drink then costs 0.
        if (prices.Length != antworten.Length)
        {
            prices = new int[antworten.Length];
        }

        // The drunk level is copied here, in OnGUI and when the menu opens, so dialogSpeed follows
        // the current level.
        drunkLevelPlatzhalter = PlayerStatus.drunkValue;
        // The two answers land at indexes antworten.Length and antworten.Length + 1. With five
        // labels these are 5 and 6, the cases in OnGUI that raise hostility.
        int insultCount = 2;
        antwortenDrunk = new string[antworten.Length+insultCount];
        for(int i = 0; i < antworten.Length; i++)
        {
            antwortenDrunk[i] = antworten[i];
        }
        antwortenDrunk[antworten.Length] = "Fick dich!";
        antwortenDrunk[antworten.Length+1] = "Halt's Maul!";
    }

    // Update is called once per frame
    void Update () {
       
        // While the corner is in bounds and no turn is drawn, x moves 0 to 0.99 times dialogSpeed
        // in the current direction. For example, a speed of 2 gives at most 1.98 pixels per frame.
        if (randomX <= randomXMax && randomX >= randomXMin && random % 30 != 0)
        {
            randomX = randomX + ((UnityEngine.Random.Range(0, 100) / 100f) * directionX*dialogSpeed);
            random = UnityEngine.Random.Range(1, 100);

            // Above drunkHard, entry 0 grows by one degree per frame and the other entries step by
            // -1, +1, -1 and so on.
            if (PlayerStatus.drunkValue >drunkMedium && PlayerStatus.drunkValue > drunkHard)
            {
                drunkRotations[0] = drunkRotations[0] + 1;
                int multi = 1;
                
                    for (int i = 1; i < drunkRotations.Length; i++)
                    {
                        drunkRotations[i] = drunkRotations[i] - 1 * multi;
                        multi *= -1;
                    }

                
            }

        }
        else
        {
            // A drawn turn or an out-of-bounds corner reverses the direction; clamping puts the
            // corner back on the edge so that the next step moves inward.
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

        // The y walk works the same way but checks the value drawn after the x step.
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

    /// <summary>
    /// Clears any old money warning and samples the drunk level. This class sets the drift speed
    /// only here, so it stays the same while the menu is open.
    /// </summary>
    public void interactBarkeeper()
    {
        playerController.changeCursorLock(false);
        playerController.enabled = false;
        showDialog = true;
        drinks.notEnoughMoney = false;
        drunkLevelPlatzhalter = PlayerStatus.drunkValue;
        dialogSpeed = drunkLevelPlatzhalter * 10 / 2;

        // Rotations start again from 0 on each visit.
        for(int i = 0; i < drunkRotations.Length; i++)
        {
            drunkRotations[i] = 0;
        }

    }

    /// <summary>
    /// Drawn before the buttons, so a click without money shows the warning from the next frame
    /// on; the menu stays open until the player goes to get some.
    /// </summary>
    void drawMoneyWarning()
    {
        if (drinks.notEnoughMoney)
        {
            GUILayout.Label("Du hast kein Geld! (Idiot...)");
            // This button only closes the menu and gives control back; no money changes hands.
            if (GUILayout.Button("Dann hol ich mir welches"))
            {
                playerController.enabled = true;
                playerController.changeCursorLock(true);
                showDialog = false;
            }
        }
    }

    /// <summary>
    /// IMGUI calls OnGUI several times per frame for layout and events. Drawing and clicks are
    /// handled here, while the movement happens in Update.
    /// </summary>
    void OnGUI()
    {
        if (showDialog)
        {

            // Below drunkMedium only the plain labels are listed, each with its price.
            if (PlayerStatus.drunkValue < drunkMedium)
            {

                drunkLevelPlatzhalter = PlayerStatus.drunkValue;
                GUILayout.BeginArea(new Rect(randomX, randomY, 200, 200));
                GUILayout.Label(gespraechsPartner);
                drawMoneyWarning();
                for (int i = 0; i < antworten.Length; i++)
                {
                    // RotateAroundPivot adds to GUI.matrix, so each button is turned once more by
                    // entry 0 than the button above it.
                    GUIUtility.RotateAroundPivot(drunkRotations[0], pivotPoint);
                    if (GUILayout.Button(antworten[i] + "(-" + prices[i] + "$)"))
                    {
                        // The drink is given only if notEnoughMoney is still false after
                        // LooseMoney; otherwise the menu stays open and drawMoneyWarning shows the
                        // warning.
                        drinks.LooseMoney(prices[i]);
                        if (!drinks.notEnoughMoney)
                        {
                            switch (i)
                            {
                                case 0:
                                    drinks.drink(beerAlcohol, beerVolume);
                                    break;
                                case 1:
                                    drinks.drink(shotsAlcohol, shotsVolume);
                                    break;
                                case 2:
                                    drinks.drink(CocktailAlcohol, CocktailVolume);
                                    break;
                                case 3:
                                    drinks.drink(wineAlcohol, wineVolume);
                                    break;
                                // Index 4 is charged but gives no drink, yet it still closes the
                                // menu.
                                case 4:
                                    break;
                                default:
                                    Debug.Log("Fehler BarkeeperSkript");
                                    break;
                            }
                            // A paid click closes the menu and gives control back.
                            playerController.enabled = true;
                            playerController.changeCursorLock(true);
                            showDialog = false;
                        }
                    }
                }
            }
            else
            {
                drunkLevelPlatzhalter = PlayerStatus.drunkValue;
                GUILayout.BeginArea(new Rect(randomX, randomY, 200, 200));
                GUILayout.Label(gespraechsPartner);
                drawMoneyWarning();
                for (int i = 0; i < antwortenDrunk.Length; i++)
                {
                    int tmpPrice;
                    // Any index past the end of prices, such as the appended answers, costs 0.
                    if (i < prices.Length)
                    {
                        tmpPrice = prices[i];
                    }
                    else
                    {
                        tmpPrice = 0;
                    }
                    GUIUtility.RotateAroundPivot(drunkRotations[0], pivotPoint);
                    if (GUILayout.Button(antwortenDrunk[i] + "(-" + tmpPrice + "$)"))
                    {
                        drinks.LooseMoney(tmpPrice);
                        if (!drinks.notEnoughMoney)
                        {
                            switch (i)
                            {
                                case 0:
                                    drinks.drink(beerAlcohol, beerVolume);
                                    break;
                                case 1:
                                    drinks.drink(shotsAlcohol, shotsVolume);
                                    break;
                                case 2:
                                    drinks.drink(CocktailAlcohol, CocktailVolume);
                                    break;
                                case 3:
                                    drinks.drink(wineAlcohol, wineVolume);
                                    break;
                                case 4:
                                    break;
                                // The appended answers add 0.2 hostility each; GameMaster loads
                                // the thrown-out scene once hostility reaches 1.
                                case 5:
                                    PlayerStatus.hostility += 0.2f;
                                    break;
                                case 6:
                                    PlayerStatus.hostility += 0.2f;
                                    break;
                                case 100:
                                    PlayerStatus.hostility += 0.2f;
                                    break;
                                default:
                                    Debug.Log("Fehler BarkeeperSkript");
                                    break;
                            }
                            playerController.enabled = true;
                            playerController.changeCursorLock(true);
                            showDialog = false;
                        }
                    }
                }
            }
            // Closes whichever BeginArea the branch above opened.
            GUILayout.EndArea();
        }
    }
}
