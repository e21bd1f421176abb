// The jobs of ../shared/JOBS.md and the rules they rest on, played through the example's scenes
// and commands on the stand-in's frame.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays whole nights of the bar game through text commands and checks the scene, the static
/// PlayerStatus fields and the state of scene objects after each step. Each test resets the game
/// with night() or Play.start() and then drives it through play() and use(). The game keeps its
/// state in static fields such as money, drunkValue, Engine.scene and Engine.drawn, so the assembly
/// attribute turns off parallel test runs and each test relies on the reset at its start.
/// </summary>
public class JobTests {

    /// <summary>A new night in the bar, the stun bar hidden in time unless asked otherwise.</summary>
    static void night(bool dodgeStun = true) {
        Play.start();
        play("press x", "release x");
        // Pressing u hides the stun bar in time; TheStunBarStunsUnlessUHidesItInTime shows that
        // without it the player is frozen by 2.6 s.
        if (dodgeStun) play("press u", "release u");
    }

    /// <summary>
    /// Joins the output text of every command so callers can search it, as
    /// OrderingPaysTheDrinkOrNothingWithoutMoney does for the no-money message.
    /// </summary>
    static string play(params string[] commands) => string.Concat(commands.Select(Play.command));
    static string use(params string[] names) => string.Concat(names.Select(n => play("go " + n, "press e", "release e")));
    /// <summary>
    /// Returns null when no object has the name, which is how a consumed drink is detected.
    /// </summary>
    static GameObject find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    static PlayerStatus status => find("Player").GetComponent<PlayerStatus>();
    /// <summary>The three drinks standing around and a shot at the bar: drunk 0.9.</summary>
    static void drinkPastSevenTenths() {
        // The three drinks at 0.2 each reach 0.6, so the shot must supply the remaining 0.3 of the
        // summary's 0.9.
        PlayerStatus.money = 4;
        use("Drink1", "Drink2", "Drink3", "Bartender");
        play("click Shots");
    }

    /// <summary>
    /// Texts of the drawn buttons in draw order, used to count dialog answers.
    /// </summary>
    static string[] buttons => Engine.drawn.Where(d => d.button).Select(d => d.text).ToArray();

    [Fact]
    public void AnyKeyStartsTheNight() {
        Play.start();
        Assert.Equal("Menu", Engine.scene);
        play("press space");
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void TheClockRunsFromTheEntranceAndEndTimeWins() {
        night();
        // Without reaching the entrance, 125 s pass and the scene stays Main, so the clock has not
        // started.
        play("wait 125");
        Assert.Equal("Main", Engine.scene);
        use("Entrance", "Drink1", "Drink2");
        play("wait 61");
        Assert.Equal(1, GameMaster.minutes);
        // After 61 s one minute has passed; 240 s more reach the end time and the night is won.
        play("wait 240");
        Assert.Equal("Win", Engine.scene);
    }

    [Fact]
    public void EndingsComaSoberAndThrownOut() {
        night();
        // Standing at the entrance for 121 s without a drink ends the night in the Sober scene.
        play("go Entrance", "wait 121");
        Assert.Equal("Sober", Engine.scene);

        night();
        // Robbing two people pays for the two shots; the second shot, taken on top of three drinks
        // and a shot, leads to the coma a tenth of a second later.
        use("Crowd1", "Crowd2", "Drink1", "Drink2", "Drink3", "Bartender");
        play("click Shots");
        use("Bartender");
        play("click Shots", "wait 0.1");
        Assert.Equal("Coma", Engine.scene);

        // Seen, each of drinking, stealing and peeing adds 0.2 hostility.
        night();
        status.visible = true;
        use("Drink1", "Drink2", "Crowd1");
        // Three seen acts and one pee make 0.8 hostility, still Main; the next drink reaches 1.0
        // and throws the player out.
        play("press q", "release q");
        Assert.Equal("Main", Engine.scene);
        use("Drink3");
        Assert.Equal("ThrownOut", Engine.scene);
    }

    [Fact]
    public void DrinkingRaisesDrunkAndBladderAndTheDrinkIsGone() {
        night();
        use("Drink1");
        Assert.Equal(0.2, PlayerStatus.drunkValue, 2);
        Assert.Equal(0.3, PlayerStatus.blatterValue, 2);
        Assert.Null(find("Drink1"));
    }

    [Fact]
    public void APersonIsRobbedOfTheirAmountOnce() {
        night();
        int amount = find("Crowd1").GetComponent<StealScript>().stealableMoney;
        // The second robbery of Crowd1 adds nothing, so money, starting from 0, equals the one
        // amount.
        Assert.InRange(amount, 5, 15);
        use("Crowd1", "Crowd1");
        Assert.Equal(amount, PlayerStatus.money);
    }

    [Fact]
    public void OrderingPaysTheDrinkOrNothingWithoutMoney() {
        night();
        use("Bartender");
        play("click Bier");
        Assert.Contains("Du hast kein Geld", play("wait 0.1"));
        Assert.Equal(0, PlayerStatus.drunkValue);
        Assert.Equal(0, PlayerStatus.money);
        // Closes the no-money dialog before the second order.
        play("click Dann");

        PlayerStatus.money = 10;
        use("Bartender");
        play("click Bier");
        // A beer costs 3 (10 to 7), adds 0.1 drunkenness and gives movement back to the player.
        Assert.Equal(7, PlayerStatus.money);
        Assert.Equal(0.1, PlayerStatus.drunkValue, 2);
        Assert.True(find("Player").GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void DrunkTheMenuDriftsTiltsAndInsults() {
        night();
        drinkPastSevenTenths();
        use("Bartender");
        Drawn before = Engine.drawn[0];
        play("wait 1");
        Assert.NotEqual(before.area, Engine.drawn[0].area);
        Assert.NotEqual(0, Engine.drawn.Last().angle);
        // The two insult buttons follow the five usual ones.
        Assert.Equal(new[] { "Fick dich!(-0$)", "Halt's Maul!(-0$)" }, buttons.Skip(5));
        play("click Fick");
        Assert.Equal(0.2, PlayerStatus.hostility, 2);
    }

    [Fact]
    public void TheGuestsAnswersFollowTheDrunkLevel() {
        night();
        use("Guest");
        Assert.Equal(2, buttons.Length);
        play("click Tschuess");
        use("Drink1", "Drink2", "Drink3", "Guest");
        Assert.Equal(5, buttons.Length);
    }

    [Fact]
    public void IzzyIsWonWithDrinksAndAWrongAnswerTakesOneBack() {
        night();
        PlayerStatus.money = 20;
        use("Drink1", "Drink2");
        // Two right answers, a wrong one taking one back, and one more right answer leave the
        // count at 2 and 15 of the 20 money spent; the fifth click below reaches 3 and wins.
        foreach (string answer in new[] { "Darf", "Darf", "Willst", "Darf" }) {
            use("Izzy");
            Assert.True(find("Izzy").GetComponent<Animator>().GetBool("talking"));
            play("click " + answer);
        }
        Assert.Equal(5, PlayerStatus.money);
        Assert.Equal("Main", Engine.scene);
        use("Izzy");
        play("click Darf");
        Assert.Equal("IzzyWin", Engine.scene);
    }

    [Fact]
    public void IzzysLastAnswerBeatsAndLosesTwoSecondsLater() {
        night();
        drinkPastSevenTenths();
        use("Izzy");
        // At 0.9 drunkenness this answer starts the beat animation; the lose scene follows between
        // 1.8 s and 2.1 s later.
        play("click Komm");
        Assert.Contains("beat triggered", find("Izzy").GetComponent<Animator>().ToString());
        play("wait 1.8");
        Assert.Equal("Main", Engine.scene);
        play("wait 0.3");
        Assert.Equal("IzzyLose", Engine.scene);
    }

    [Fact]
    public void PeeingRunsWhileQIsHeldAndDrainsTheBladder() {
        night();
        use("Drink1");
        ParticleSystem pee = find("Pee").GetComponent<ParticleSystem>();
        // Holding q for one second drains 0.2, from the drink's 0.3 down to 0.1.
        play("press q", "wait 1");
        Assert.True(status.peeing && pee.enableEmission);
        Assert.Equal(0.1, PlayerStatus.blatterValue, 2);
        play("release q");
        Assert.False(status.peeing || pee.enableEmission);
    }

    [Fact]
    public void AFullBladderForcesPeeingUntilBelowSevenTenths() {
        night();
        // Fills the bladder to 1 with no drunkenness, so peeing is forced within a second and
        // stops once the bladder is between 0.6 and 0.7.
        status.drink(0, 1);
        play("wait 1");
        Assert.True(status.peeing);
        play("wait 0.6");
        Assert.False(status.peeing);
        Assert.InRange(PlayerStatus.blatterValue, 0.6, 0.7);
    }

    [Fact]
    public void SoberingUpLowersTheDrunkLevelToSober() {
        night();
        use("Drink1");
        play("wait 10");
        // Ten seconds take 0.2 down to 0.19, a rate of 0.001 per second, so 190 s more bring it to
        // 0 and the status to Sober.
        Assert.Equal(0.19, PlayerStatus.drunkValue, 2);
        Assert.Equal(PlayerStatus.Drunkness.Drunk, PlayerStatus.drunkStatus);
        play("wait 190");
        Assert.Equal(PlayerStatus.Drunkness.Sober, PlayerStatus.drunkStatus);
    }

    [Fact]
    public void TheStunBarStunsUnlessUHidesItInTime() {
        night(dodgeStun: false);
        FirstPersonController controller = find("Player").GetComponent<FirstPersonController>();
        // Without pressing u, the stun at 2.6 s disables movement and the canvas is hidden; three
        // seconds later movement returns.
        play("wait 2.6");
        Assert.False(controller.enabled);
        Assert.False(find("StunCanvas").activeSelf);
        play("wait 3");
        Assert.True(controller.enabled);

        night();
        play("wait 3");
        Assert.True(find("Player").GetComponent<FirstPersonController>().enabled);
        Assert.False(find("StunCanvas").activeSelf);
    }

    [Fact]
    public void TheAudienceFacesThePlayer() {
        night();
        play("go Crowd2");
        foreach (string name in new[] { "Crowd1", "Crowd2", "Crowd3" }) {
            Transform person = find(name).transform;
            Vector3 toPlayer = find("Player").transform.position - person.position;
            // A dot product above 0.99 keeps each person's forward within about 8 degrees of the
            // direction to the player.
            Assert.True(Vector3.Dot(person.forward, toPlayer.normalized) > 0.99f, name);
        }
    }

    [Fact]
    public void OneDiscoLightIsOnAtATimeSwitchingEverySwitchTime() {
        night();
        Light[] lights = find("Lights").GetComponent<LightEffect>().lightArray;
        play("wait 1");
        // Assert.Single both checks that exactly one light is on and returns it, so the next check
        // can compare lights a second apart.
        Light first = Assert.Single(lights, light => light.enabled);
        play("wait 1");
        Assert.NotSame(first, Assert.Single(lights, light => light.enabled));
    }

    [Fact]
    public void TheArmBendsSoThatTheHandReachesItsTarget() {
        night();
        // The hand must end within 0.01 units of the target.
        Assert.True((find("Hand").transform.position - find("Target").transform.position).magnitude < 0.01f);
    }
}
