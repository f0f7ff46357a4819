/*
 * Checks kit items tied to the Inventory on the game-manager object: a phone that saves the game,
 * and a floor plan and a map gated by inventory IDs. It also checks card readers that drive an
 * automatic door, a key that unlocks a door, and two map pointers that follow trigger entries.
 * Scene builds the manager with ScriptManager, InputController and SaveGameHandler, and places a
 * player 20 units back. Item tests press the item's key before its ID is added to show nothing
 * happens, then add the ID through Inventory.AddItem and press again.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Items on the kit inventory; map position.</summary>
public class KitItemTests
{
    static FadeManager fm;
    static PlayerController pc;

    static void Scene()
    {
        World.Reset();
        fm = World.GameManagerObject();
        // These are added here; the tests then read Inventory and HFPS_GameManager from the same
        // object.
        fm.gameObject.AddComponent<ScriptManager>();
        fm.gameObject.AddComponent<InputController>();
        fm.gameObject.AddComponent<SaveGameHandler>();
        pc = World.Player(new Vector3(0, 0, -20));
    }

    static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step();
        Engine.Release(key);
    }

    /// <summary>
    /// Every clip lasts 0.5 s, which is why the tests wait 0.6 s for a draw or hide to end.
    /// </summary>
    static Animation Clips(GameObject go, params string[] names)
    {
        Animation anim = go.AddComponent<Animation>();
        foreach (string n in names) anim.AddClip(new AnimationClip(n, 0.5f), n);
        return anim;
    }

    [Fact]
    public void ThePhoneDrawsOnItsKeySavesOnEAndFlashes()
    {
        Scene();
        ItemSwitcher switcher = World.Make<ItemSwitcher>("Arms");
        GameObject holder = World.Obj("Items", Vector3.zero, switcher.transform);
        PhoneItem phone = World.Make<PhoneItem>("Phone", holder.transform);
        // The phone is the first list entry, so drawing it sets currentItem to 0.
        switcher.ItemList.Add(phone.gameObject);
        phone.scriptManager = fm.GetComponent<ScriptManager>();
        phone.InventoryID = 7;
        phone.GAMEMANAGER = fm.gameObject;
        phone.PhoneGO = World.Obj("PhoneModel", Vector3.zero, phone.transform);
        phone.DrawAnimation = "Draw";
        phone.HideAnimation = "Hide";
        phone.IdleAnimation = "Idle";
        phone.SutterAnimation = "Shutter";
        Clips(phone.PhoneGO, "Draw", "Hide", "Idle", "Shutter");
        phone.PhoneGO.SetActive(false);
        phone.PhoneLight = World.Make<Light>("PhoneLight");
        phone.PhoneLight.enabled = false;
        // A Saveable named door1 gives the save file content that the test later searches for.
        World.Make<Saveable>("Door").uniqueName = "door1";
        Engine.Step();

        Key(KeyCode.F);
        Assert.False(phone.PhoneGO.activeSelf);
        fm.GetComponent<Inventory>().AddItem(7);
        Key(KeyCode.F);
        Assert.True(phone.PhoneGO.activeSelf);
        Assert.Equal(0, switcher.currentItem);
        Engine.Run(0.6f);
        // With the draw clip done, E plays Shutter, writes SaveGame.sav under persistentDataPath
        // containing door1, and shows the save notification.
        Key(KeyCode.E);
        Assert.True(phone.PhoneGO.GetComponent<Animation>().IsPlaying("Shutter"));
        Assert.Contains("door1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveGame.sav")));
        Assert.True(fm.GetComponent<HFPS_GameManager>().SaveNotification.activeSelf);
        // The flash: the light is on 0.52 s after the shutter and off by 0.62 s, and the
        // notification is gone by 1.12 s.
        Engine.Run(0.52f);
        Assert.True(phone.PhoneLight.enabled);
        Engine.Run(0.1f);
        Assert.False(phone.PhoneLight.enabled);
        Engine.Run(0.5f);
        Assert.False(fm.GetComponent<HFPS_GameManager>().SaveNotification.activeSelf);
        // After DeselectHide and the hide time, E no longer shutters or saves. F then plays Hide
        // and the model ends inactive.
        phone.DeselectHide();
        Engine.Run(0.6f);
        Key(KeyCode.E);
        Assert.False(phone.PhoneGO.GetComponent<Animation>().IsPlaying("Shutter"));
        Assert.False(fm.GetComponent<HFPS_GameManager>().SaveNotification.activeSelf);
        Key(KeyCode.F);
        Assert.True(phone.PhoneGO.GetComponent<Animation>().IsPlaying("Hide"));
        Engine.Run(0.6f);
        Assert.False(phone.PhoneGO.activeSelf);
    }

    [Fact]
    public void TheFloorPlanDrawsAndHidesOnItsKey()
    {
        Scene();
        ItemSwitcher switcher = World.Make<ItemSwitcher>("Arms");
        GameObject holder = World.Obj("Items", Vector3.zero, switcher.transform);
        FloorplanItem plan = World.Make<FloorplanItem>("Floorplan", holder.transform);
        switcher.ItemList.Add(plan.gameObject);
        plan.scriptManager = fm.GetComponent<ScriptManager>();
        plan.InventoryID = 9;
        plan.FloorplanGO = World.Obj("PlanModel", Vector3.zero, plan.transform);
        plan.DrawAnimation = "Draw";
        plan.HideAnimation = "Hide";
        Clips(plan.FloorplanGO, "Draw", "Hide");
        plan.FloorplanGO.SetActive(false);
        plan.Map = World.Make<MeshRenderer>("Map").gameObject;
        plan.Maps1F = new[] { new Material("1F-a"), new Material("1F-b"), new Material("1F-c") };
        fm.GetComponent<Inventory>().AddItem(9);
        Engine.Step();

        // Right after the first step the map renderer already has the second 1F material;
        // StartsWith tolerates any suffix on the material's name.
        Assert.StartsWith("1F-b", plan.Map.GetComponent<Renderer>().sharedMaterial.name);
        Key(KeyCode.F);
        Assert.True(plan.FloorplanGO.activeSelf);
        Engine.Run(0.6f);
        Key(KeyCode.F);
        Engine.Run(0.6f);
        Assert.False(plan.FloorplanGO.activeSelf);
    }

    [Fact]
    public void TheMapTogglesOnItsKeyWithTheFloorsMap()
    {
        Scene();
        MapControl map = World.Make<MapControl>("MapControl");
        map.gameObject.AddComponent<AudioSource>();
        map.scriptManager = fm.GetComponent<ScriptManager>();
        map.InventoryID = 3;
        map.map = World.Make<Image>("Map").gameObject;
        map.background = World.Obj("Background");
        map.pointer = World.Obj("Pointer");
        map.OnSound = new AudioClip("on", 1);
        map.OffSound = new AudioClip("off", 1);
        map.maps = new[] { new Sprite("1F"), new Sprite("2F") };
        map.map.SetActive(false);
        map.background.SetActive(false);
        Engine.Step();

        // ID 3 is not yet owned, so M does nothing.
        Key(KeyCode.M);
        Assert.False(map.map.activeSelf);
        fm.GetComponent<Inventory>().AddItem(3);
        Key(KeyCode.M);
        Assert.True(map.map.activeSelf && map.background.activeSelf);
        Assert.Equal("on", map.GetComponent<AudioSource>().clip.name);
        Assert.Equal("1F", map.map.GetComponent<Image>().sprite.name);
        // FloorState is changed to 2 before the closing press, and the closed map ends on the 2F
        // sprite, so the sprite is picked when M is pressed.
        GameManager.instance.FloorState = 2;
        Key(KeyCode.M);
        Assert.False(map.map.activeSelf || map.background.activeSelf || map.pointer.activeSelf);
        Assert.Equal("off", map.GetComponent<AudioSource>().clip.name);
        Assert.Equal("2F", map.map.GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// Both readers share one inventory and card ID 12, so adding 12 once satisfies either.
    /// </summary>
    static CardKey Reader(string name, Inventory inventory)
    {
        CardKey reader = World.Make<CardKey>(name);
        reader.inventory = inventory;
        reader.CardKeyID = 12;
        reader.LedRed = World.Make<MeshRenderer>("Red");
        reader.LedGreen = World.Make<MeshRenderer>("Green");
        reader.LedRedOn = new Material("red");
        reader.LedGreenOn = new Material("green");
        reader.LedOff = new Material("off");
        reader.AccessCodeText = World.Make<TextMesh>("Code");
        reader.AccessCodeText.gameObject.AddComponent<MeshRenderer>();
        return reader;
    }

    [Fact]
    public void ACardReaderGrantsWithTheCardOpensTheDoorAndDeniesWithoutIt()
    {
        Scene();
        Camera cam = World.Make<Camera>("MainCamera");
        cam.tag = "MainCamera";
        Inventory inventory = fm.GetComponent<Inventory>();
        CardKey inside = Reader("ReaderIn", inventory), outside = Reader("ReaderOut", inventory);
        BoxCollider doorway = World.Make<BoxCollider>("LabDoor");
        doorway.isTrigger = true;
        AutoDoor door = doorway.gameObject.AddComponent<AutoDoor>();
        Clips(door.gameObject, "Open", "Close");
        door.CardKeySystemIn = inside;
        door.CardKeySystemOut = outside;
        // Only the outside reader's grant event is wired to AutoDoorOpen.
        outside.OnAccessGranted.AddListener(door.AutoDoorOpen);
        Engine.Step();

        // Without card 12, the reader shows Need Card Key in red with the red LED; after 2.05 s
        // the text is a single space.
        outside.CardKeyInPut();
        Assert.Equal("Need Card Key", outside.AccessCodeText.text);
        Assert.Same(outside.LedRedOn, outside.LedRed.sharedMaterial);
        Assert.Equal(Color.red, outside.AccessCodeText.GetComponent<MeshRenderer>().material.color);
        Engine.Run(2.05f);
        Assert.Equal(" ", outside.AccessCodeText.text);

        inventory.AddItem(12);
        // The player stands in the doorway when access is granted. The door plays Open and is open
        // after 1 s; leaving the trigger plays Close and clears the reader's isCoroutine.
        World.Enter(pc, doorway);
        outside.CardKeyInPut();
        Assert.Equal("UnLock", outside.AccessCodeText.text);
        Assert.Same(outside.LedGreenOn, outside.LedGreen.sharedMaterial);
        Assert.True(outside.isCoroutine);
        Assert.True(door.GetComponent<Animation>().IsPlaying("Open"));
        Engine.Run(1);
        Assert.True(door.isOpen);
        World.Leave(pc, new Vector3(0, 0, -20));
        Engine.Step();
        Assert.False(door.isOpen);
        Assert.True(door.GetComponent<Animation>().IsPlaying("Close"));
        Assert.False(outside.isCoroutine);
    }

    [Fact]
    public void TouchingAKeyUnlocksItsDoorAndTheKeyGoes()
    {
        Scene();
        DoorScript door = World.Make<DoorScript>("Door");
        KeyScript key = World.Trigger("Key", Vector3.zero).gameObject.AddComponent<KeyScript>();
        key.Door = door.gameObject;
        Engine.Step();

        // Touching the key unlocks the DoorScript's keySystem, and the key object is destroyed by
        // the next step.
        World.Enter(pc, key);
        Engine.Step();
        Assert.True(door.keySystem.isUnlock);
        Assert.True(key == null);
    }

    [Fact]
    public void EnteringARoomWithTheMapOpenMovesThePointerAndNamesThePlace()
    {
        Scene();
        MapControl map = World.Make<MapControl>("MapControl");
        map.map = World.Obj("Map");
        MinimapPointer locator = World.Make<BoxCollider>("Locator", pc.transform).gameObject.AddComponent<MinimapPointer>();
        locator.mapControl = map.gameObject;
        locator.pointer = World.Obj("Pointer");
        locator.tmpro = World.Make<TextMeshProUGUI>("Place");
        locator.colliders1F[0] = World.Trigger("RoomAA", new Vector3(0, 0, 0));
        locator.positions1F[0] = World.Obj("MarkAA", new Vector3(7, 7, 0)).transform;
        locator.colliders2F[6] = World.Trigger("SaveRoom", new Vector3(20, 0, 0));
        // Disabling MapControl stops its Update, so the test sets isSelect and the map object's
        // active state directly.
        map.enabled = false;
        Engine.Step();
        Assert.False(locator.pointer.activeSelf);

        // Entering the 2F save room at index 6 sets isInRoom and isinSaveRoom2F; leaving clears
        // both.
        World.Enter(pc, locator.colliders2F[6]);
        Engine.Step();
        Assert.True(GameManager.instance.isInRoom && GameManager.instance.isinSaveRoom2F);
        World.Leave(pc, new Vector3(0, 0, -20));
        Assert.False(GameManager.instance.isInRoom || GameManager.instance.isinSaveRoom2F);

        map.isSelect = true;
        // With isSelect set, entering room A-A moves the pointer onto MarkAA at (7, 7, 0) and
        // writes the place name.
        World.Enter(pc, locator.colliders1F[0]);
        Engine.Step();
        Assert.Equal(new Vector3(7, 7, 0), locator.pointer.transform.position);
        Assert.Equal("PLACE : A-A", locator.tmpro.text);
        Assert.True(locator.pointer.activeSelf);
        // Hiding the map object hides the pointer on the next step. Leaving the room empties the
        // text and clears isInRoom.
        map.map.SetActive(false);
        Engine.Step();
        Assert.False(locator.pointer.activeSelf);
        World.Leave(pc, new Vector3(0, 0, -20));
        Assert.Equal("", locator.tmpro.text);
        Assert.False(GameManager.instance.isInRoom);
    }

    [Fact]
    public void TheMinimapPointerJumpsToItsAreaHidesOutsideAndBlinks()
    {
        Scene();
        MiniMap mini = World.Make<BoxCollider>("MiniLocator", pc.transform).gameObject.AddComponent<MiniMap>();
        mini.pointer = World.Make<MeshRenderer>("MiniPointer").gameObject;
        for (int i = 0; i < 8; i++)
        {
            // Eight areas 10 units apart, each with a spot 5 units up: area i has its spot at
            // (10i, 5, 0), so area 3 gives (30, 5, 0).
            mini.inColls[i] = World.Trigger("Area" + i, new Vector3(10 * i, 0, 0));
            mini.pos[i] = World.Obj("Spot" + i, new Vector3(10 * i, 5, 0)).transform;
        }
        Collider outside = World.Trigger("Outside", new Vector3(0, 0, 50));
        outside.tag = "OutCollider";
        Engine.Step();
        Assert.False(mini.pointer.activeSelf);

        World.Enter(pc, mini.inColls[3]);
        Assert.True(mini.pointer.activeSelf);
        Assert.Equal(new Vector3(30, 5, 0), mini.pointer.transform.position);
        // The pointer's renderer flips within 0.5 s, so the test only checks that it changed.
        bool shown = mini.pointer.GetComponent<MeshRenderer>().enabled;
        Engine.Run(0.5f);
        Assert.NotEqual(shown, mini.pointer.GetComponent<MeshRenderer>().enabled);
        // Entering an OutCollider-tagged trigger hides the pointer.
        World.Enter(pc, outside);
        Assert.False(mini.pointer.activeSelf);
    }
}
