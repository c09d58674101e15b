/*
 * Game script that lets the player carry, throw and remotely detonate bombs sorted into three
 * colour groups, and lay mines that blow up when something comes near. Key presses arrive in
 * Bomb_KeyDown, which reads the key bindings from the settings file and routes each press to the
 * hold, drop, explode, mine or arm handler. A tick every 150 ms runs Mine_Explode over the laid
 * mines. The holding and holdingMine flags link each two-press action: the first press spawns an
 * object in the left hand, and the second releases it into its list. Detonation walks the active
 * group's list backwards, fires explosions around each existing bomb and removes it through the
 * Remove helpers.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using GTA;
using GTA.Native;

/// <summary>
/// Bomb derives from Script, so the Interval, Tick, KeyDown and BindKey calls in its constructor
/// wire up all of its behaviour. All state lives in the fields below and is shared between the key
/// handler and the tick handler.
/// </summary>
public class Bomb:Script                                                        
{
    /// <summary>
    /// The bomb most recently spawned by Bomb_Hold. After Bomb_Drop adds it to a group list the
    /// field still points at it, until the next Bomb_Hold overwrites it.
    /// </summary>
    private GTA.Object bomb;														
    /// <summary>
    /// The mine most recently spawned by Mine_Hold. The same object is also an entry in mlist, so
    /// Mine_Drop and Mine_Explode reach it through two references.
    /// </summary>
    private GTA.Object mine;
    /// <summary>
    /// 0 means the hand is empty and 1 means a bomb is attached to it. Only Bomb_Hold sets it to 1
    /// and only Bomb_Drop sets it back to 0. The key handler uses it to choose between hold and
    /// drop, and it blocks both detonation keys while a bomb is held.
    /// </summary>
    private int holding = 0;
    /// <summary>
    /// While this is 1, Mine_Explode skips every check. The mine in hand is already in mlist, so
    /// without this gate it could be tested for triggers while still attached to the player.
    /// </summary>
    private int holdingMine = 0;
    /// <summary>
    /// Settings object opened in the constructor and queried again on every key press.
    /// </summary>
    private SettingsFile Ini; 
    /// <summary>
    /// Compared against the exact, case-sensitive literals "White", "Purple" and "Orange". It
    /// selects the list that Bomb_Drop fills and the list that both detonation methods empty. A
    /// value matching none of them makes drops go to no list and detonations do nothing.
    /// </summary>
    private String activeGroup = "White";
    /// <summary>
    /// Starts false, so no laid mine can go off until the arm key is pressed once.
    /// </summary>
    private Boolean armed = false;

    /// <summary>
    /// Bombs dropped while the group was White. Entries are added in Bomb_Drop and removed one by
    /// one during detonation. Entries whose object no longer exists are skipped by the loops but
    /// never removed.
    /// </summary>
    private List<GTA.Object> whiteBombs = new List<GTA.Object>();
    private List<GTA.Object> purpleBombs = new List<GTA.Object>();
    private List<GTA.Object> orangeBombs = new List<GTA.Object>();
    /// <summary>
    /// Every mine Mine_Hold creates, including the one currently in hand. It also takes the entry
    /// for a creation whose object does not exist, because Mine_Hold adds to the list before
    /// checking Exists.
    /// </summary>
    private List<GTA.Object> mlist = new List<GTA.Object>();

    /// <summary>
    /// Throw animations, used by Bomb_Drop.
    /// </summary>
    private AnimationSet throwAnims = new AnimationSet("misseddie1");
    /// <summary>
    /// Phone animations, played before each remote detonation.
    /// </summary>
    private AnimationSet phoneAnims = new AnimationSet("cellphone");
    /// <summary>
    /// One flag combination shared by every animation this script plays.
    /// </summary>
    private AnimationFlags animflags = (AnimationFlags.Unknown12 | AnimationFlags.Unknown11 | AnimationFlags.Unknown09);

    /// <summary>
    /// Filled at the start of each key press from the settings. The values assigned in the
    /// constructor are not kept, so the handler compares against whatever the lookups return at
    /// that moment.
    /// </summary>
    private Keys mineKey, remoteKey, explodeKey, bigExplosionKey, armKey, groupKey;

    public Bomb() 
    {
        // The settings path is built from the game install folder. Load reads the file before any
        // GetValueKey lookup.
        Ini = SettingsFile.Open(Game.InstallFolder + "\\scripts\\ralrovia.ini");
        Ini.Load();
        // These six lookups name the entries under section "Bombs". The third argument is the key
        // used when an entry is absent. The return values are not kept here.
        Ini.GetValueKey("Mine", "Bombs", Keys.D0);
        Ini.GetValueKey("Remote", "Bombs", Keys.OemMinus);
        Ini.GetValueKey("Explode", "Bombs", Keys.Oemplus);
        Ini.GetValueKey("Big Explosion", "Bombs", Keys.F12);
        Ini.GetValueKey("Arm", "Bombs", Keys.OemQuotes);
        Ini.GetValueKey("Group", "Bombs", Keys.F11);

        // The T key is hard-wired to Display and does not go through the settings file, so it
        // always shows the current group.
        BindKey(Keys.T, Display);
        // Sets the same starting group as the field initializer.
        activeGroup = "White";
        KeyDown += new GTA.KeyEventHandler(Bomb_KeyDown);     //Input handling done here                                                         
        // Tick fires about every 150 ms, roughly 6 to 7 times a second. That is how often laid
        // mines are tested.
        Interval = 150;
        // Mine_Explode is attached to Tick, so mine triggering is polled and does not wait for
        // input.
        Tick += new EventHandler(Mine_Explode);	
    }

    /// <summary>
    /// Shows the active group name on screen for 5000 ms. The same message is printed after each
    /// step in Next_Group.
    /// </summary>
    void Display()
    {
        Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", "STRING", "Bomb Group " + activeGroup, 5000, 1);
    }


    /// <summary>
    /// Cycles the active group White → Purple → Orange → White. Any other value of activeGroup is
    /// left unchanged and nothing is printed.
    /// </summary>
    private void Next_Group()
    {
        // Each colour has its own list of planted bombs: whiteBombs, purpleBombs and orangeBombs.
        if (activeGroup == "Orange")
        {
            // The else-if chain makes each call advance exactly one step. With three separate ifs
            // in this order, Orange would become White and then, at the last check, move on to
            // Purple in the same call.
            activeGroup = "White";
            Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", "STRING", "Bomb Group " + activeGroup, 5000, 1);
        }
        else if (activeGroup == "Purple")
        {
            activeGroup = "Orange";
            Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", "STRING", "Bomb Group " + activeGroup, 5000, 1);
        }
        else if (activeGroup == "White")
        {
            activeGroup = "Purple";
            Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", "STRING", "Bomb Group " + activeGroup, 5000, 1);
        }
    }


           	/////////////////Start//////////////////

//////////////////////////////////////////// Main Section ////////////////////////////////////////

    private void Bomb_KeyDown(object sender, GTA.KeyEventArgs e)                //Buttontriggered events
    	{
            // All six bindings are looked up again on every press, before any comparison. Each
            // binding is then tested in its own if, so a key bound to two actions runs both.
            mineKey = Ini.GetValueKey("Mine", "Bombs", Keys.D0);
            remoteKey = Ini.GetValueKey("Remote", "Bombs", Keys.OemMinus);             //defining keys
            explodeKey = Ini.GetValueKey("Explode", "Bombs", Keys.Oemplus);
            bigExplosionKey = Ini.GetValueKey("Big Explosion", "Bombs", Keys.F12);
            armKey = Ini.GetValueKey("Arm", "Bombs", Keys.OemQuotes);
            groupKey = Ini.GetValueKey("Group", "Bombs", Keys.F11);

            // The group key is checked before the alive test, so the group can be changed while
            // the player is dead.
            if (e.Key == groupKey)
            {
                Next_Group();
            }

            // Every other action, including mine arming, runs only while the player character is
            // alive.
            if (Player.Character.isAlive == true)
            {
                // One key does two things. With holding at 0 it spawns a bomb in hand, and with
                // holding at 1 it throws that bomb.
                if (e.Key == remoteKey)
                {
                    if (holding == 0)
                    {
                        Bomb_Hold();
                    }
                    else if (holding == 1)
                    {
                        Bomb_Drop();
                    }
                }

                // Explode runs only with an empty hand. The held bomb is not in any group list
                // yet, so it could not be detonated anyway.
                if (e.Key == explodeKey)
                {
                    if (holding == 0)
                    {
                        Bomb_Explode();
                    }
                }

                // Uses the same empty-hand condition as the normal explode key, but runs the much
                // longer Mega_Bomb_Explode sequence on the active group.
                if (e.Key == bigExplosionKey)
                {
                    if (holding == 0)
                    {
                        Mega_Bomb_Explode();
                    }
                }
                // The mine key works independently of holding, so a bomb and a mine can both be
                // attached to the left hand at once.
                if (e.Key == mineKey)
                {
                    // holdingMine works the same way as holding: 0 means a new mine is spawned
                    // and 1 means the held one is laid.
                    if (holdingMine == 0)
                    {
                        Mine_Hold();
                    }
                    else if (holdingMine == 1)
                    {
                        Mine_Drop();
                    }
                }

                // Arming applies to every laid mine at once. It is not stored per mine.
                if (e.Key == armKey)
                {
                    // A plain toggle. Starting from false, the first press arms, the second
                    // disarms, and so on.
                    armed = !armed;
                    if (armed == true)
                    {
                        Game.DisplayText("Mines Armed");
                    }
                    else
                    {
                        Game.DisplayText("Mines Disarmed");
                    }
                }
            }
    	}


//////////////////////////////////////////// Remote Bomb Section ////////////////////////////////////////

    private void Bomb_Hold()
    {
        // The bomb is created at a point up to 10 m from the player and then snapped into the left
        // hand. If Exists reports false, holding stays 0 and the next press tries again.
        bomb = World.CreateObject("EC_BOMB", Player.Character.Position.Around(10f));
        if (Exists(bomb))
        {
            // The position and rotation offsets are relative to the left-hand bone, and only the
            // hold flag below depends on this attach.
            bomb.AttachToPed(Player.Character, Bone.PH_L_Hand, new Vector3(.25f, .05f, 0f), new Vector3(89.5f, 89.5f, 0f));
            holding = 1;
        }
    }


    /// <summary>
    /// Runs the long detonation sequence on every existing bomb of the active group, newest entry
    /// first. Each bomb takes 1600 ms of waits: 200 ms before the first ring, 6 gaps of 50 ms
    /// between rings, and 11 waits of 100 ms around the rising column. With three white bombs, the
    /// two phone waits of 200 ms add 400 ms, for 400 + 3 × 1600 = 5200 ms in total.
    /// </summary>
    private void Mega_Bomb_Explode()                       //Boom! Boom!
    {
        // At most one of the three group branches runs, because nothing inside the method changes
        // activeGroup.
        if (activeGroup == "White")
        {
        // The phone is raised and lowered with a 200 ms wait after each step, so 400 ms pass
        // before the first bomb goes off.
        Player.Character.Animation.Play(phoneAnims, "cellphone_in", 20f, animflags);
        Wait(200);
        Player.Character.Animation.Play(phoneAnims, "cellphone_out", 20f, animflags);		//setting anims
        Wait(200);

//Start//
        for (int idx = whiteBombs.Count - 1; idx > -1; idx--)
        {
            // Entries whose object is gone are skipped and stay in the list. The loop runs from
            // the end, so RemoveWhiteBomb shifting later entries down never moves an entry that
            // has not yet been visited.
            if (Exists(whiteBombs[idx]))
            {
                // GetOffsetPosition follows the object's orientation. Zeroing the rotation lines
                // the local axes up with the world axes, and freezing keeps the bomb still while
                // the rings are placed around it. The rotation is set both before and after the
                // freeze.
                whiteBombs[idx].Rotation = new Vector3(0f, 0f, 0f);
                whiteBombs[idx].FreezePosition = true;
                whiteBombs[idx].Rotation = new Vector3(0f, 0f, 0f);
                // Bomb_Drop may have attached the bomb to a nearby vehicle. Detaching it first
                // means Position and the offsets below are read from the bomb itself, not through
                // the attachment.
                if (whiteBombs[idx].isAttachedSomewhere)
                {
                    whiteBombs[idx].Detach();													//explode if car
                }

                // The text shows once per bomb, so three bombs show it three times, about 1600 ms
                // apart.
                Game.DisplayText("BOOOOM!");
                Script.Wait(100);
                // The flame goes down 100 ms before the first rocket blast.
                World.AddExplosion(whiteBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);
                // First ring, radius 5: the centre blast plus 8 points. Every offset below has a Y
                // of 0 or -0, so each ring lies in the vertical X–Z plane through the bomb, and
                // half of its points sit below it at negative Z.
                World.AddExplosion(whiteBombs[idx].Position, ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-5f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, -5f)), ExplosionType.Rocket, 100f);
                // Rings grow outward in 5 m steps, 50 ms apart: 5, 10, 15, 20, 25 and 30 m.
                Script.Wait(50);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, -10f)), ExplosionType.Rocket, 100f);
                Script.Wait(50);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-15f, -0f, -15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, -15f)), ExplosionType.Rocket, 100f);
                Script.Wait(50);
                // The 20 m ring has 16 points. These are the 8 corner and axis points plus 8 more
                // that pair 20 with 15 on the other axis.
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, 20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 15f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(15f, -0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 20f)), ExplosionType.Rocket, 100f);
                Script.Wait(50);
                // The 25 m ring uses the basic 8-point pattern again.
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 25f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(25f, 0f, 25f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(25f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-25f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-25f, -0f, -25f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -25f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-25f, 0f, 25f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(25f, -0f, -25f)), ExplosionType.Rocket, 100f);
                Script.Wait(50);
                // The 30 m ring is the densest at 24 points. It adds points at 10 and 20 along
                // each edge of the 30 m square. With the rings, this gives 9 + 8 + 8 + 16 + 8 + 24
                // = 73 rocket blasts before the column.
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, -0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, -0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, 30f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, -0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -20f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 20f)), ExplosionType.Rocket, 100f);
                Script.Wait(50);
                //0 to 50
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 15f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 20f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 25f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 30f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 35f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 40f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 45f)), ExplosionType.Rocket, 100f);
                Script.Wait(100);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 50f)), ExplosionType.Rocket, 100f);
                // A second flame at the base closes the sequence, 100 ms before the bomb is
                // deleted.
                World.AddExplosion(whiteBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);
                // Delete is called here and again inside RemoveWhiteBomb. The helper also
                // removes the entry from the list.
                whiteBombs[idx].NoLongerNeeded();
                // Delete is called before the list removal, and RemoveWhiteBomb then checks Exists
                // again on the same entry.
                whiteBombs[idx].Delete();
                // Removing at idx is done while the loop is still on that index. For example, with
                // 3 bombs, index 2 is removed, leaving 2 entries, and idx moves to 1, which is
                // still a valid index.
                RemoveWhiteBomb(ref whiteBombs, idx);
            }
        }
        }
//End//
//////////////////////////////////////////// Purple ///////////////////////////////////////////////
        if (activeGroup == "Purple")
        {
            // Same sequence as White, but on purpleBombs.
            Player.Character.Animation.Play(phoneAnims, "cellphone_in", 20f, animflags);
            // The phone timing matches the White branch: 400 ms before the first purple bomb.
            Wait(200);
            Player.Character.Animation.Play(phoneAnims, "cellphone_out", 20f, animflags);		//setting anims
            Wait(200);

//Start//
            for (int idx = purpleBombs.Count - 1; idx > -1; idx--)
            {
                // As in the White branch, purple entries whose object is gone are skipped and left
                // in purpleBombs.
                if (Exists(purpleBombs[idx]))
                {
                    purpleBombs[idx].Rotation = new Vector3(0f, 0f, 0f);
                    // The rotation is zeroed and the bomb frozen so that the offsets below are
                    // laid out along the world axes.
                    purpleBombs[idx].FreezePosition = true;
                    purpleBombs[idx].Rotation = new Vector3(0f, 0f, 0f);
                    if (purpleBombs[idx].isAttachedSomewhere)
                    {
                        // Detaching releases a purple bomb that Bomb_Drop stuck to a vehicle
                        // before the blasts are placed.
                        purpleBombs[idx].Detach();													//explode if car
                    }

                    Game.DisplayText("BOOOOM!");
                    Script.Wait(100);
                    // The purple sequence uses the same 1600 ms of waits and the same 83 rockets
                    // and 2 flames per bomb as the White branch.
                    World.AddExplosion(purpleBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].Position, ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-5f, -0f, -5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, -5f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, -10f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-15f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, -15f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(15f, -0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(25f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(25f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-25f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-25f, -0f, -25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-25f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(25f, -0f, -25f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, -0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    //0 to 50
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 35f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 40f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 45f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 50f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(purpleBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                    Script.Wait(100);
                    purpleBombs[idx].NoLongerNeeded();
                    purpleBombs[idx].Delete();
                    // The entry is removed at the current idx, so the backward loop still reaches
                    // every lower index.
                    RemovePurpleBomb(ref purpleBombs, idx);
                }
            }
        }
//End//
//////////////////////////////////////////// Orange ////////////////////////////////////////////////
        if (activeGroup == "Orange")
        {
            // Same sequence as White, but on orangeBombs.
            Player.Character.Animation.Play(phoneAnims, "cellphone_in", 20f, animflags);
            // The same 400 ms phone sequence, for the Orange group.
            Wait(200);
            Player.Character.Animation.Play(phoneAnims, "cellphone_out", 20f, animflags);		//setting anims
            Wait(200);

//Start//
            for (int idx = orangeBombs.Count - 1; idx > -1; idx--)
            {
                // Orange entries whose object is gone are skipped and left in orangeBombs.
                if (Exists(orangeBombs[idx]))
                {
                    orangeBombs[idx].Rotation = new Vector3(0f, 0f, 0f);
                    // The bomb is frozen with zero rotation so the ring offsets match the other
                    // two groups.
                    orangeBombs[idx].FreezePosition = true;
                    orangeBombs[idx].Rotation = new Vector3(0f, 0f, 0f);
                    if (orangeBombs[idx].isAttachedSomewhere)
                    {
                        // Detaching here releases an orange bomb attached to a vehicle.
                        orangeBombs[idx].Detach();													//explode if car
                    }

                    Game.DisplayText("BOOOOM!");
                    Script.Wait(100);
                    // The orange sequence repeats the White timing and blast count exactly.
                    World.AddExplosion(orangeBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].Position, ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-5f, -0f, -5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, -5f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, -10f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-15f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, -15f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(15f, -0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-15f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(15f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(25f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(25f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-25f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-25f, -0f, -25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-25f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(25f, -0f, -25f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 0f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-20f, -0f, -30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(20f, -0f, 30f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, -0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-30f, -0f, -20f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(30f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    Script.Wait(50);
                    //0 to 50
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 15f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 20f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 25f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 30f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 35f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 40f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 45f)), ExplosionType.Rocket, 100f);
                    Script.Wait(100);
                    World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 50f)), ExplosionType.Rocket, 100f);
                    World.AddExplosion(orangeBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                    Script.Wait(100);
                    orangeBombs[idx].NoLongerNeeded();
                    orangeBombs[idx].Delete();
                    // The removal at idx keeps the lower indices valid for the rest of the loop.
                    RemoveOrangeBomb(ref orangeBombs, idx);
                }
            }
        }
//End///
    }

    /// <summary>
    /// The quick detonation. One phone animation with a 500 ms wait, then 200 ms per bomb. Unlike
    /// Mega_Bomb_Explode, it neither zeroes the rotation nor detaches, so the offsets follow the
    /// bomb's own orientation, including while it is stuck to a vehicle. For example, four white
    /// bombs take 500 + 4 × 200 = 1300 ms.
    /// </summary>
    private void Bomb_Explode()
    {
        // Only the active group's branch runs. The other two lists stay untouched.
        if (activeGroup == "White")
        {
        // Uses blend speed 8f, where Mega_Bomb_Explode uses 20f, and only the cellphone_in clip.
        Player.Character.Animation.Play(phoneAnims, "cellphone_in", 8f, animflags);
        Wait(500);

        // Walks backwards so that removing the current entry does not shift entries still to be
        // visited.
        for (int idx = whiteBombs.Count - 1; idx > -1; idx--)
        {
            if (Exists(whiteBombs[idx]))
            {
                // Freezing keeps the bomb from moving between the flame and the rocket ring 100 ms
                // later.
                whiteBombs[idx].FreezePosition = true;
                World.AddExplosion(whiteBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);

                // Seventeen rockets fire in the same frame: the centre plus 8 points each at 5 m
                // and 10 m, all in the bomb's local X–Z plane. With the two flames, each bomb gets
                // 19 blasts.
                World.AddExplosion(whiteBombs[idx].Position, ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-5f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(whiteBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, -10f)), ExplosionType.Rocket, 100f);

                // A second flame at the base, then 100 ms before the bomb is removed.
                World.AddExplosion(whiteBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);

                whiteBombs[idx].NoLongerNeeded();
                whiteBombs[idx].Delete();
                // The helper deletes the entry again if needed and takes it out of whiteBombs.
                RemoveWhiteBomb(ref whiteBombs, idx);
            }
        }
        }

        if (activeGroup == "Purple")
        {

        // The same 500 ms phone lead-in as the White branch.
        Player.Character.Animation.Play(phoneAnims, "cellphone_in", 8f, animflags);
        Wait(500);

        // Same as the White branch, on purpleBombs.
        for (int idx = purpleBombs.Count - 1; idx > -1; idx--)
        {
            // Missing purple objects are skipped and stay in the list.
            if (Exists(purpleBombs[idx]))
            {
                purpleBombs[idx].FreezePosition = true;
                World.AddExplosion(purpleBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);

                // The same 17-rocket burst as the White branch, on the purple bomb.
                World.AddExplosion(purpleBombs[idx].Position, ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-5f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(purpleBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, -10f)), ExplosionType.Rocket, 100f);

                World.AddExplosion(purpleBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);

                purpleBombs[idx].NoLongerNeeded();
                purpleBombs[idx].Delete();
                // Removal at the current idx. The list shrinks by one per detonated bomb.
                RemovePurpleBomb(ref purpleBombs, idx);
            }
        }
        }

        if (activeGroup == "Orange")
        {

        // The same 500 ms phone lead-in, for Orange.
        Player.Character.Animation.Play(phoneAnims, "cellphone_in", 8f, animflags);
        Wait(500);

        // Same as the White branch, on orangeBombs.
        for (int idx = orangeBombs.Count - 1; idx > -1; idx--)
        {
            // Missing orange objects are skipped and stay in the list.
            if (Exists(orangeBombs[idx]))
            {
                orangeBombs[idx].FreezePosition = true;
                World.AddExplosion(orangeBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);

                // The same 17-rocket burst, on the orange bomb.
                World.AddExplosion(orangeBombs[idx].Position, ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-5f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-5f, 0f, 5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(5f, 0f, -5f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 0f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(0f, -0f, -10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(-10f, 0f, 10f)), ExplosionType.Rocket, 100f);
                World.AddExplosion(orangeBombs[idx].GetOffsetPosition(new Vector3(10f, 0f, -10f)), ExplosionType.Rocket, 100f);

                World.AddExplosion(orangeBombs[idx].Position, ExplosionType.MolotovFlame, 100f);
                Script.Wait(100);

                orangeBombs[idx].NoLongerNeeded();
                orangeBombs[idx].Delete();
                // Removal at the current idx keeps the backward loop's indices valid.
                RemoveOrangeBomb(ref orangeBombs, idx);
            }
        }
        }
    }


    /// <summary>
    /// Releases the held bomb into the active group and may stick it to a nearby vehicle. If the
    /// held object no longer exists, nothing changes and holding stays 1.
    /// </summary>
    private void Bomb_Drop()
    {
        if (Exists(bomb))
        {
            // The throw animation plays for 1000 ms before the bomb is detached, so the bomb
            // leaves the hand at the end of the throw.
            Player.Character.Animation.Play(throwAnims, "throw_object", 8f, animflags);
            Wait(1000);

            // After detaching, the bomb stays where the hand left it, and its Position is what the
            // vehicle search below uses.
            bomb.Detach();
            // Reset before the group check, so the hand counts as empty even if activeGroup matches
            // no group.
            holding = 0;

            // The list and blip colour follow activeGroup at the moment of the drop. Changing the
            // group later does not move bombs that are already placed.
            if (activeGroup == "White")
            {
                whiteBombs.Add(bomb);
                Blip.AddBlip(bomb).Color = BlipColor.White;
            }
            else if (activeGroup == "Purple")
            {
                purpleBombs.Add(bomb);
                Blip.AddBlip(bomb).Color = BlipColor.Purple;
            }
            else if (activeGroup == "Orange")
            {
                orangeBombs.Add(bomb);
                Blip.AddBlip(bomb).Color = BlipColor.Green;
            }

            // Vehicles are gathered within 3 m of the bomb and then rechecked with a strict
            // distance of under 3 m. The player's current vehicle is skipped. For example, a
            // parked car whose origin is 2.5 m away qualifies, and the bomb is attached 0.9 m
            // above its origin.
            Vehicle[] nearbyVehicles = World.GetVehicles(bomb.Position, 3f);
            foreach (Vehicle v in nearbyVehicles) 
            {
                if (v != Player.Character.CurrentVehicle) 
                {
                    if (v.Position.DistanceTo(bomb.Position) < 3f)
                    {
                        // Each vehicle that passes both checks gets an AttachToVehicle call, so
                        // with several candidates the bomb is attached once per vehicle, in array
                        // order.
                        bomb.AttachToVehicle(v, new Vector3(0f, 0f, 0.9f), new Vector3(89.5f, 0f, 0f));
                    }
                }
            }
        }
    }

    //////////////////////////////////////////// Mine Section ////////////////////////////////////////

    private void Mine_Hold()
    {
        // Spawns the mine within 10 m, adds it to mlist straight away, then moves it to the left
        // hand if it exists. If creation fails, holdingMine stays 0.
        mine = World.CreateObject("CJ_CASE_2", Player.Character.Position.Around(10f));
        // The mine enters mlist before the Exists check, so a failed creation still adds an entry.
        // Mine_Explode skips such entries through its own Exists test.
        mlist.Add(mine);
        if (Exists(mine))
        {
            // Uses the same left-hand bone as the bomb, with its own offset and zero rotation.
            mine.AttachToPed(Player.Character, Bone.PH_L_Hand, new Vector3(.25f, .02f, -.16f), new Vector3(0f, 0f, 0f));
            holdingMine = 1;
        }
    }

    /// <summary>
    /// The tick handler. It checks every laid mine for fire, a close vehicle or a close ped, and
    /// detonates those that trip. Nothing is tested while a mine is in hand or while the mines are
    /// disarmed.
    /// </summary>
    private void Mine_Explode(object sender, EventArgs e)
    {
        // A single flag serves all mines in the loop. It goes back to false only after a
        // detonation, so it never carries a true value over to the next mine.
        Boolean trigger = false;
        if (holdingMine == 0)
        {
            // Walks backwards so that RemoveMine taking out entry i leaves the lower indices
            // untouched.
            for (int i = mlist.Count - 1; i > -1; i--)
            {
                if (Exists(mlist[i]) == true)
                {
                    if (armed == true)
                    {
                        // A mine that is burning goes off on the next tick that reaches it.
                        if (mlist[i].isOnFire == true)
                        {
                            trigger = true;
                        }
                        // The search radius is 3 m, but a vehicle must be under 2 m away to trip
                        // the mine. A car at 2.5 m is found but ignored, while one at 1.8 m sets
                        // the trigger.
                        Vehicle[] nearbyVehicles = World.GetVehicles(mlist[i].Position, 3f);
                        foreach (Vehicle c in nearbyVehicles)
                        {
                            if (c.Position.DistanceTo(mlist[i].Position) < 2f)
                            {
                                trigger = true;
                            }
                        }
                        // Peds use a tighter threshold: found within 3 m, but they must be under
                        // 1.5 m away. A ped at 1.4 m trips the mine.
                        Ped[] nearbyPeds = World.GetPeds(mlist[i].Position, 3f);
                        foreach (Ped p in nearbyPeds)
                        {
                            if (p.Position.DistanceTo(mlist[i].Position) < 1.5)
                            {
                                trigger = true;
                            }
                        }
                        // Any of the three conditions is enough. Several vehicles or peds in range
                        // still cause only one detonation, because the block runs once per mine.
                        if (trigger == true)
                        {

                            // One rocket blast and one flame at the mine's position, in the same
                            // tick.
                            World.AddExplosion(mlist[i].Position, ExplosionType.Rocket, 100f);
                            World.AddExplosion(mlist[i].Position, ExplosionType.MolotovFlame, 100f);
                            mlist[i].NoLongerNeeded();
                            mlist[i].Delete();
                            // The mine is deleted before the helper runs, and the helper then
                            // takes entry i out of mlist.
                            RemoveMine(ref mlist, i);
                            // Cleared here so the next mine in the loop is judged only on its own
                            // checks.
                            trigger = false;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Lays the held mine with an orange blip. Resetting holdingMine to 0 turns the tick checks back
    /// on.
    /// </summary>
    private void Mine_Drop()
    {
        // If the held mine no longer exists, holdingMine stays 1 and Mine_Explode stays switched
        // off.
        if (Exists(mine))
        {
            // The mine is released where the hand holds it. Its entry is already in mlist from
            // Mine_Hold.
            mine.Detach();
            // Laid mines get an orange blip. Bombs get their blip from the group they were dropped
            // in.
            Blip.AddBlip(mine).Color = BlipColor.Orange;
            holdingMine = 0;
            // The 500 ms pause runs after holdingMine is cleared, so laid mines are already
            // being checked during it.
            Wait(500);
        }
    }

    /// <summary>
    /// Takes the entry at index out of the list. NoLongerNeeded runs only when the object still
    /// exists, while Delete runs either way. An index outside 0..Count-1 does nothing. The
    /// parameter shares the field's name and is passed by ref, so the list changed is the caller's
    /// own field.
    /// </summary>
    private void RemoveWhiteBomb(ref List<GTA.Object> whiteBombs, int index)
    {
        // The guard covers a null list and an out-of-range index. Since the callers pass their
        // current loop index, it holds on every call from this class.
        if (whiteBombs != null && index >= 0 && index < whiteBombs.Count)
        {
            if (Exists(whiteBombs[index]))
            {
                whiteBombs[index].NoLongerNeeded();
            }

            // Delete runs even when Exists was false, just before the entry leaves the list.
            whiteBombs[index].Delete();
            // RemoveAt shifts every later entry down by one. Callers loop from the end so this
            // never skips an entry.
            whiteBombs.RemoveAt(index);
        }
    }

    /// <summary>
    /// Same as RemoveWhiteBomb, for purpleBombs.
    /// </summary>
    private void RemovePurpleBomb(ref List<GTA.Object> purpleBombs, int index)
    {
        // The same null and range guard as RemoveWhiteBomb.
        if (purpleBombs != null && index >= 0 && index < purpleBombs.Count)
        {
            if (Exists(purpleBombs[index]))
            {
                purpleBombs[index].NoLongerNeeded();
            }

            // Delete runs whether or not the object still exists, then the entry is removed.
            purpleBombs[index].Delete();
            purpleBombs.RemoveAt(index);
        }
    }

    /// <summary>
    /// Same as RemoveWhiteBomb, for orangeBombs.
    /// </summary>
    private void RemoveOrangeBomb(ref List<GTA.Object> orangeBombs, int index)
    {
        // The same null and range guard, for orangeBombs.
        if (orangeBombs != null && index >= 0 && index < orangeBombs.Count)
        {
            if (Exists(orangeBombs[index]))
            {
                orangeBombs[index].NoLongerNeeded();
            }

            // Delete first, then removal. Later entries shift down by one.
            orangeBombs[index].Delete();
            orangeBombs.RemoveAt(index);
        }
    }

    /// <summary>
    /// Same as RemoveWhiteBomb, for mlist. It is called from the mine tick.
    /// </summary>
    private void RemoveMine(ref List<GTA.Object> mlist, int index)
    {
        // The guard used by the mine tick. There i always comes from the loop bounds, so the check
        // passes.
        if (mlist != null && index >= 0 && index < mlist.Count)
        {
            if (Exists(mlist[index]))
            {
                mlist[index].NoLongerNeeded();
            }

            // Delete runs regardless of Exists, then the mine leaves mlist.
            mlist[index].Delete();
            mlist.RemoveAt(index);
        }
    }

    /// <summary>
    /// Removes one entry from whichever list is passed, with the same null and range guard and the
    /// same steps as RemoveMine.
    /// </summary>
    private void RemoveMineb(ref List<GTA.Object> mlistb, int index)
    {
        // An index outside 0..Count-1, or a null list, leaves the list unchanged.
        if (mlistb != null && index >= 0 && index < mlistb.Count)
        {
            if (Exists(mlistb[index]))
            {
                mlistb[index].NoLongerNeeded();
            }

            // Delete is called whether or not Exists was true, then the entry is removed.
            mlistb[index].Delete();
            mlistb.RemoveAt(index);
        }
    }

    /// <summary>
    /// The same removal steps as RemoveMine, for whichever list is passed.
    /// </summary>
    private void RemoveMinec(ref List<GTA.Object> mlistc, int index)
    {
        // A null list or an out-of-range index leaves the list unchanged.
        if (mlistc != null && index >= 0 && index < mlistc.Count)
        {
            if (Exists(mlistc[index]))
            {
                mlistc[index].NoLongerNeeded();
            }

            // Delete runs either way, then RemoveAt shifts the later entries down.
            mlistc[index].Delete();
            mlistc.RemoveAt(index);
        }
    }
}
