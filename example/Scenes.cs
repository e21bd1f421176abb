// The example's scenes, built in code as a scene file would hold them: the objects, their
// components and the public fields that Unity's inspector would set. Everything stands at
// height 1; the bar's objects stand in a row along x, 3 apart, so that each can be walked up to.
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public static class Scenes {

    /// <summary>
    /// Called by Engine.LoadScene through sceneBuilder; every name but Main, unknown ones included,
    /// gets the same one-object screen.
    /// </summary>
    public static void build(string name) {
        if (name == "Main") {
            buildMain();
        } else {
            // "Menu" and the end scenes: any key starts the night.
            GameObject screen = new GameObject("Screen");
            screen.AddComponent<ButtonBehaviour>().changer = screen.AddComponent<SceneChanger>();
        }
    }

    static GameObject place(string name, float x, float z, GameObject parent = null) {
        GameObject thing = new GameObject(name);
        // Parent first: the stub's position setter then turns the given world point into a local
        // one, so the Camera at (0, 1, -20) under the Player there gets local (0, 0, 0) and
        // follows it.
        thing.transform.parent = parent?.transform;
        thing.transform.position = new Vector3(x, 1, z);
        return thing;
    }

    static GameObject usable(string name, string tag, float x) {
        GameObject thing = place(name, x, 0);
        thing.tag = tag;
        // A sphere of the default radius 0.5, so Physics.Raycast can hit it.
        thing.AddComponent<Collider>();
        return thing;
    }

    static void buildMain() {
        // The player starts 20 back from the row at z = 0 and 8 behind the entrance.
        GameObject player = place("Player", 0, -20);
        player.tag = "Player";
        player.AddComponent<Collider>();
        PlayerStatus status = player.AddComponent<PlayerStatus>();
        // Per second: at 0.05 s a frame drunkValue loses 0.00005 a frame, 0.06 a minute; peeing
        // empties 0.3 of bladder in 1.5 s; the stun lasts 60 frames.
        status.soberingSpeed = 0.001f;
        status.peeingSpeed = 0.2f;
        status.stunTime = 3;
        player.AddComponent<PlayerInteraction>().playerStat = status;
        FirstPersonController controller = player.AddComponent<FirstPersonController>();
        GameObject camera = place("Camera", 0, -20, player);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        place("Pee", 0, -20, player).AddComponent<ParticleSystem>();
        GameObject canvas = place("StunCanvas", 0, -20, player);
        // Nested under the Player, so destroying or deactivating the player takes the bar along,
        // through Engine's gone and activeInHierarchy.
        place("StunBar", 0, -20, place("StunPanel", 0, -20, canvas)).AddComponent<BarDrain>();

        GameObject entrance = place("Entrance", 0, -12);
        Collider door = entrance.AddComponent<Collider>();
        door.isTrigger = true;
        // Fires when centres come closer than 2 plus the other's radius: the player's 0.5 gives
        // 2.5, and starting 8 away it does not fire at once.
        door.radius = 2;
        entrance.AddComponent<EntranceScript>();
        GameObject master = new GameObject("GameMaster");
        SceneChanger changer = master.AddComponent<SceneChanger>();
        GameMaster gameMaster = master.AddComponent<GameMaster>();
        gameMaster.entrance = entrance;
        gameMaster.changer = changer;

        Barkeeper barkeeper = usable("Bartender", "talkable", -6).AddComponent<Barkeeper>();
        barkeeper.gespraechsPartner = "Barkeeper";
        // Five answers and five prices, listed in the same order.
        barkeeper.antworten = new[] { "Bier", "Shots", "Cocktail", "Wein", "Nichts" };
        barkeeper.prices = new[] { 3, 4, 6, 5, 0 };
        // PlayerStatus.drink adds an alcohol value to drunkValue, whose status reads Coma from 1
        // on, and a volume to blatterValue.
        barkeeper.beerAlcohol = 0.1f;
        barkeeper.beerVolume = 0.3f;
        barkeeper.shotsAlcohol = 0.3f;
        barkeeper.shotsVolume = 0.05f;
        barkeeper.CocktailAlcohol = 0.2f;
        barkeeper.CocktailVolume = 0.2f;
        barkeeper.wineAlcohol = 0.15f;
        barkeeper.wineVolume = 0.15f;
        barkeeper.drinks = status;
        barkeeper.playerController = controller;

        GameObject izzy = usable("Izzy", "talkable", -3);
        // GirlBehaviour calls GetComponent<Animator>() on its own object, so Izzy needs one.
        izzy.AddComponent<Animator>();
        Dialog izzyDialog = izzy.AddComponent<Dialog>();
        izzyDialog.isIzzy = true;
        izzyDialog.Izzy = izzy.AddComponent<GirlBehaviour>();
        izzyDialog.gespraechsPartner = "Izzy";
        izzyDialog.antworten = new[] { "Tschuess!", "Schoene Musik hier.", "Willst du tanzen?",
            "Darf ich dir einen Drink ausgeben? (-5$)", "Du siehst aus wie meine Ex.", "Komm her, Puppe!" };
        Dialog guestDialog = usable("Guest", "talkable", 0).AddComponent<Dialog>();
        guestDialog.gespraechsPartner = "Gast";
        guestDialog.antworten = new[] { "Tschuess!", "Wie geht's?", "Geile Party!",
            "Kennst du Izzy?", "Ich liebe dich, Mann!", "Lass uns Freunde sein!" };
        foreach (Dialog dialog in new[] { izzyDialog, guestDialog }) {
            dialog.drunkRotations = new int[6];
            dialog.izzyDrink = status;
            dialog.playerController = controller;
            dialog.sceneChanger = changer;
        }

        for (int i = 1; i <= 3; i++) {
            // Crowd1 to Crowd3 stand at x 3, 6, 9 and Drink1 to Drink3 at 12, 15, 18, after
            // Bartender at -6, Izzy at -3 and Guest at 0.
            GameObject person = usable("Crowd" + i, "Untagged", 3 * i);
            person.AddComponent<crowdBehaviour>();
            person.AddComponent<PeopleScript>();
            DrinkScript drink = usable("Drink" + i, "drinkable", 9 + 3 * i).AddComponent<DrinkScript>();
            drink.alcohol = 0.2f;
            drink.volume = 0.3f;
        }
        GameObject audience = new GameObject("Audience");
        audience.AddComponent<AddPlayerToAudience>().playerTranform = player;
        // 5 money at curve time 0 and 15 at 1; the stub's Evaluate draws a straight line, so 0.5
        // gives 10.
        audience.AddComponent<AddStealingToAudience>().moneyDistribution =
            new AnimationCurve(new Keyframe(0, 5), new Keyframe(1, 15));

        GameObject lights = new GameObject("Lights");
        LightEffect effect = lights.AddComponent<LightEffect>();
        effect.switchTime = 1;
        effect.lightArray = new Light[3];
        for (int i = 0; i < 3; i++) {
            // Lights stays at the origin, so each light's local position equals its world one,
            // (3i, 1, 5).
            effect.lightArray[i] = place("Light" + (i + 1), 3 * i, 5, lights).AddComponent<Light>();
        }

        // The arm reaches from the shoulder, over the elbow joint, to the hand: 0.5 and 0.5 long.
        IKScript ik = place("Shoulder", 24, 0).AddComponent<IKScript>();
        // Arm sits 0.5 out from Shoulder and Hand 0.5 out from Arm, each as a child, so turning
        // Arm moves Hand through Transform.position.
        ik.arm = place("Arm", 24.5f, 0, ik.gameObject).transform;
        ik.hand = place("Hand", 25, 0, ik.arm.gameObject).transform;
        // Elbow and Target are outside the chain; Target lies sqrt(0.6² + 0.3²) ≈ 0.67 from the
        // shoulder, within the arm's full length of 1.
        ik.elbow = place("Elbow", 24.5f, 0.5f).transform;
        ik.target = place("Target", 24.6f, -0.3f).transform;
    }
}
