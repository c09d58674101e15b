using System;
using System.IO;
using System.Windows.Forms;
using GTA;
using Xunit;

// The stand-in's world is shared, so the tests run one at a time, each in a new world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BombTests : IDisposable
{
    /// <summary>
    /// Console.SetOut is process-wide, so the original writer is kept for Dispose to restore.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter seen = new StringWriter();
    private readonly Ped player;
    /// <summary>
    /// Not readonly because the ini test replaces it with a Bomb built after the ini is rewritten.
    /// </summary>
    private Bomb script;

    public BombTests()
    {
        // Reset restarts ids, so the player is player#1 and the next thing created is #2; every
        // asserted name such as EC_BOMB#2 depends on this count.
        World.Reset();
        player = World.Player.Character;
        Console.SetOut(seen);
        script = new Bomb();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    // What the game shows while the player presses these keys.
    private string Press(params Keys[] keys)
    {
        seen.GetStringBuilder().Clear();
        foreach (Keys key in keys) script.PressKey(key);
        return seen.ToString();
    }

    private string Tick()
    {
        seen.GetStringBuilder().Clear();
        script.RaiseTick();
        return seen.ToString();
    }

    private string GoTo(float x, float y, params Keys[] keys)
    {
        player.Position = new Vector3(x, y, 0f);
        return Press(keys);
    }

    // EC_BOMB#2 is planted White at the origin, EC_BOMB#3 Purple 100 m away; then White is active
    // again and the key is pressed.
    private string DetonateWhiteBesideAPurpleBomb(Keys key)
    {
        // With no car present the bombs get ids 2 and 3; the two later F11 presses go Purple,
        // Orange, White.
        Press(Keys.OemMinus, Keys.OemMinus);
        GoTo(100f, 0f, Keys.F11, Keys.OemMinus, Keys.OemMinus);
        return Press(Keys.F11, Keys.F11, key);
    }

    [Fact]
    public void KeysComeFromRalroviaIniAndMissingOnesFallBack()
    {
        string ini = Path.Combine(Game.InstallFolder, "scripts", "ralrovia.ini");
        string shipped = File.ReadAllText(ini);
        try
        {
            File.WriteAllText(ini, "[Bombs]\nRemote=F5\n");
            script = new Bomb();
            // Remote is rebound to F5, so OemMinus no longer creates a bomb.
            Assert.DoesNotContain("EC_BOMB", Press(Keys.OemMinus));
            Assert.Contains("EC_BOMB#2 attached to player#1", Press(Keys.F5));
            // The mine key is absent from the ini and falls back to D0; its id is 3 because
            // EC_BOMB#2 came first.
            Assert.Contains("CJ_CASE_2#3 attached to player#1", Press(Keys.D0));
        }
        finally
        {
            // Restored in finally so later tests read the shipped keys even when an assertion
            // fails.
            File.WriteAllText(ini, shipped);
        }
    }

    [Fact]
    public void GroupKeyCyclesWhitePurpleOrange()
    {
        // T shows the current group, White at start, without advancing it, since the next F11
        // gives Purple.
        Assert.Contains("(\"STRING\", \"Bomb Group White\", 5000, 1)", Press(Keys.T));
        Assert.Contains("\"Bomb Group Purple\"", Press(Keys.F11));
        Assert.Contains("\"Bomb Group Orange\"", Press(Keys.F11));
        Assert.Contains("\"Bomb Group White\"", Press(Keys.F11));
    }

    [Fact]
    public void OnlyTheGroupKeyWorksWhileDead()
    {
        player.Kill();
        Assert.Contains("\"Bomb Group Purple\"", Press(Keys.F11));
        // Dead, the carry, mine, arm and detonate keys print nothing at all.
        Assert.Equal("", Press(Keys.OemMinus, Keys.D0, Keys.OemQuotes, Keys.Oemplus, Keys.F12));
    }

    [Fact]
    public void RemoteBombIsCarriedThenPlantedWithItsGroupsBlipAndStuckToANearCar()
    {
        // The car is id 2, so the bomb is EC_BOMB#3, and 2.9 m is inside the sticking range that
        // the next test shows ends before 3 m.
        World.PutVehicle(new Vector3(2.9f, 0f, 0f));
        string carried = Press(Keys.OemMinus);
        Assert.Contains("EC_BOMB#3 created", carried);
        Assert.Contains("EC_BOMB#3 attached to player#1 at PH_L_Hand", carried);
        string planted = Press(Keys.OemMinus);
        Assert.Contains("plays animation misseddie1/throw_object", planted);
        Assert.Contains("EC_BOMB#3 detached", planted);
        Assert.Contains("blip on EC_BOMB#3: White", planted);
        Assert.Contains("EC_BOMB#3 attached to car#2", planted);
        // At 50 m the car is out of reach; the third group, shown as Orange, gets a Green blip.
        Assert.Contains("blip on EC_BOMB#4: Purple", GoTo(50f, 0f, Keys.F11, Keys.OemMinus, Keys.OemMinus));
        Assert.Contains("blip on EC_BOMB#5: Green", Press(Keys.F11, Keys.OemMinus, Keys.OemMinus));
    }

    [Fact]
    public void BombNeverSticksToThePlayersOwnCarNorToOneThreeMetresAway()
    {
        // The player's car is id 2 at distance 0 and the other is id 3 at exactly 3 m, so neither
        // takes EC_BOMB#4.
        player.WarpIntoVehicle(World.PutVehicle(new Vector3()));
        World.PutVehicle(new Vector3(3f, 0f, 0f));
        string planted = Press(Keys.OemMinus, Keys.OemMinus);
        Assert.Contains("EC_BOMB#4 detached", planted);
        Assert.DoesNotContain("attached to car", planted);
    }

    [Fact]
    public void DetonateSetsOffOnlyTheActiveGroupAndRemovesIt()
    {
        string boom = DetonateWhiteBesideAPurpleBomb(Keys.Oemplus);
        Assert.Contains("plays animation cellphone/cellphone_in", boom);
        // From the White bomb at the origin the blasts land at fixed offsets such as (-5, 0, 5)
        // and (10, 0, -10); the Purple bomb at (100, 0, 0) is left.
        Assert.Contains("explosion MolotovFlame at (0, 0, 0)", boom);
        Assert.Contains("explosion Rocket at (0, 0, 0)", boom);
        Assert.Contains("explosion Rocket at (-5, 0, 5)", boom);
        Assert.Contains("explosion Rocket at (10, 0, -10)", boom);
        Assert.Contains("EC_BOMB#2 deleted", boom);
        Assert.DoesNotContain("EC_BOMB#3 deleted", boom);
        // The White group is empty now, so a second press sets nothing off.
        Assert.DoesNotContain("explosion", Press(Keys.Oemplus));
    }

    [Fact]
    public void BigDetonationSetsOffOnlyTheActiveGroup()
    {
        string boom = DetonateWhiteBesideAPurpleBomb(Keys.F12);
        Assert.Contains("plays animation cellphone/cellphone_out", boom);
        Assert.Contains("text: BOOOOM!", boom);
        Assert.Contains("explosion Rocket at (-30, 0, 30)", boom);
        Assert.Contains("explosion Rocket at (0, 0, 50)", boom);
        Assert.Contains("EC_BOMB#2 deleted", boom);
        Assert.DoesNotContain("EC_BOMB#3 deleted", boom);
    }

    [Fact]
    public void NothingGoesOffWhileABombIsInHand()
    {
        // Carry, plant, carry: the third press leaves a bomb in hand.
        Press(Keys.OemMinus, Keys.OemMinus, Keys.OemMinus);
        Assert.DoesNotContain("explosion", Press(Keys.Oemplus, Keys.F12));
    }

    [Fact]
    public void MineIsCarriedThenLaidWithAnOrangeBlip()
    {
        string carried = Press(Keys.D0);
        Assert.Contains("CJ_CASE_2#2 created", carried);
        Assert.Contains("CJ_CASE_2#2 attached to player#1 at PH_L_Hand", carried);
        string laid = Press(Keys.D0);
        Assert.Contains("CJ_CASE_2#2 detached", laid);
        Assert.Contains("blip on CJ_CASE_2#2: Orange", laid);
    }

    [Fact]
    public void ArmKeyToggles()
    {
        Assert.Contains("text: Mines Armed", Press(Keys.OemQuotes));
        Assert.Contains("text: Mines Disarmed", Press(Keys.OemQuotes));
    }

    [Fact]
    public void ArmedMineGoesOffForACarUnderTwoMetres()
    {
        // Mine #2 lies at the origin and the player walks 50 m off before arming, so only the car
        // can trigger it; 2 m does not, 1.9 m does.
        Press(Keys.D0, Keys.D0);
        GoTo(50f, 0f, Keys.OemQuotes);
        Vehicle car = World.PutVehicle(new Vector3(2f, 0f, 0f));
        Assert.DoesNotContain("explosion", Tick());
        car.Position = new Vector3(1.9f, 0f, 0f);
        string boom = Tick();
        Assert.Contains("explosion Rocket at (0, 0, 0)", boom);
        Assert.Contains("explosion MolotovFlame at (0, 0, 0)", boom);
        Assert.Contains("CJ_CASE_2#2 deleted", boom);
        Assert.DoesNotContain("explosion", Tick());
    }

    [Fact]
    public void ArmedMineGoesOffForAPersonUnderOneAndAHalfMetresThePlayerToo()
    {
        Press(Keys.D0, Keys.D0);
        // Mine #3 lies at (100, 0, 0); the ped at 1.5 m does not trigger mine #2 but 1.4 m does,
        // and later the player 1.4 m from mine #3 sets it off.
        GoTo(100f, 0f, Keys.D0, Keys.D0);
        GoTo(50f, 0f, Keys.OemQuotes);
        Ped ped = World.PutPed(new Vector3(0f, 1.5f, 0f));
        Assert.DoesNotContain("explosion", Tick());
        ped.Position = new Vector3(0f, 1.4f, 0f);
        string boom = Tick();
        Assert.Contains("CJ_CASE_2#2 deleted", boom);
        Assert.DoesNotContain("CJ_CASE_2#3", boom);
        GoTo(100f, 1.4f);
        Assert.Contains("CJ_CASE_2#3 deleted", Tick());
    }

    [Fact]
    public void ArmedMineGoesOffWhenOnFire()
    {
        Press(Keys.D0, Keys.D0);
        GoTo(50f, 0f, Keys.OemQuotes);
        World.AddExplosion(new Vector3(2.5f, 0f, 0f), ExplosionType.Rocket, 100f);
        Assert.Contains("CJ_CASE_2#2 deleted", Tick());
    }

    [Fact]
    public void NoMineIsCheckedWhileDisarmedOrWhileOneIsInHand()
    {
        Press(Keys.D0, Keys.D0);
        World.PutPed(new Vector3());
        // The ped stands on the mine, yet nothing goes off while disarmed.
        Assert.DoesNotContain("explosion", GoTo(50f, 0f) + Tick());
        // Armed, but the D0 press puts a new mine in hand, which also stops the check; laying it
        // lets mine #2 go off.
        Assert.DoesNotContain("explosion", Press(Keys.OemQuotes, Keys.D0) + Tick());
        Press(Keys.D0);
        Assert.Contains("CJ_CASE_2#2 deleted", Tick());
    }
}
