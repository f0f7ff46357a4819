/*
 * Checks item pickup through ItemLoot, the Tab inventory in Inventorys, quick-slot keys and the
 * flashlight in QuickSlot, and the battery sprite. All of these read or write
 * GameManager.instance's isItem list, itemlist and flashlight gauge. Scene builds a player with a
 * trigger-range child, plus the loot, inventory and quick-slot objects, and keeps them in static
 * fields. Each test calls Scene first, which overwrites those fields. Key presses go through a
 * helper that holds the key for one frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Pickup, inventory and quick slots.</summary>
public class ItemTests
{
    /// <summary>
    /// Static so the helpers and tests share them; Scene() reassigns all four at the start of each
    /// test.
    /// </summary>
    static PlayerController pc;
    static ItemLoot loot;
    static Inventorys inventory;
    static QuickSlot quick;

    static void Scene()
    {
        World.Reset();
        World.GameManagerObject();
        pc = World.Player(new Vector3(0, 0, -20));
        BoxCollider range = World.Make<BoxCollider>("LootRange", pc.transform);
        range.isTrigger = true;
        loot = range.gameObject.AddComponent<ItemLoot>();
        loot.canvas = World.Make<Canvas>("LootCanvas");
        loot.View = World.Obj("View", new Vector3(0, 100, 0));
        loot.outView = World.Obj("OutView", new Vector3(0, -100, 0));
        inventory = World.Make<Inventorys>("Inventory");
        inventory.canvas = World.Make<Canvas>("InventoryCanvas");
        // Six inventory slot images; the tests expect slot 0 to stand for the flashlight and slot
        // 1 for keys.
        for (int i = 0; i < 6; i++) inventory.slotList.Slot[i] = World.Make<Image>("Slot" + i);
        quick = World.Make<QuickSlot>("QuickSlot");
        quick.gameObject.AddComponent<AudioSource>();
        quick.HandPlace = World.Obj("Hand", new Vector3(0, 50, 0));
        quick.FlashLight = World.Obj("FlashLightLight");
        // Seven quick-slot images; number key N highlights slot index N-1.
        for (int i = 0; i < 7; i++) quick.slot.slot[i] = World.Make<Image>("Quick" + i);
    }

    static GameObject Item(string name, float x)
    {
        GameObject item = World.Make<BoxCollider>(name).gameObject;
        item.tag = "Item";
        item.transform.position = new Vector3(x, 0, 0);
        return item;
    }

    /// <summary>
    /// Press, run one frame, release, so the key reads as down for exactly one frame.
    /// </summary>
    static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step();
        Engine.Release(key);
    }

    [Fact]
    public void EShowsACopyAndStopsThePlayerThenETakesTheFlashlightAndQCancels()
    {
        Scene();
        GameObject flashlight = Item("Flashlight", 0);
        GameObject key = Item("tutorialkey", 10);
        quick.Itemlist.Itemlist[0] = flashlight;
        Engine.Step();

        World.Enter(pc, flashlight.GetComponent<Collider>());
        // The first E shows a clone named Flashlight(Clone) and sets CanvasState; player control
        // is cut only on the following step.
        Key(KeyCode.E);
        Assert.True(loot.CanvasState);
        Assert.Equal("Flashlight(Clone)", loot.RTView.name);
        Engine.Step();
        Assert.False(GameManager.instance.isPlayCtrl);
        Assert.True(loot.canvas.enabled);
        // The second E takes the item: index 0 joins isItem, the object joins itemlist.Item, its
        // collider is disabled, slot 0 lights and it moves to the hand position.
        Key(KeyCode.E);
        Engine.Step();
        Assert.True(GameManager.instance.isPlayCtrl);
        Assert.Equal(new[] { 0 }, GameManager.instance.isItem);
        Assert.Contains(flashlight, GameManager.instance.itemlist.Item);
        Assert.False(flashlight.GetComponent<BoxCollider>().enabled);
        Assert.True(inventory.slotList.Slot[0].enabled);
        Assert.False(inventory.slotList.Slot[1].enabled);
        Assert.Equal(quick.HandPlace.transform.position, flashlight.transform.position);
        Key(KeyCode.E);
        Assert.False(loot.CanvasState);
        Assert.False(loot.ColState);

        World.Enter(pc, key.GetComponent<Collider>());
        Key(KeyCode.E);
        GameObject copy = loot.RTView;
        // Q cancels: the clone is destroyed, which Unity's == reports as null, and the key list
        // stays empty.
        Key(KeyCode.Q);
        Assert.False(loot.CanvasState);
        Assert.True(copy == null);
        Assert.Empty(GameManager.instance.itemlist.Key);
        // A taken key goes to itemlist.Key, is parked at outView rather than the hand, and lights
        // slot 1.
        Key(KeyCode.E);
        Key(KeyCode.E);
        Engine.Step();
        Assert.Contains(key, GameManager.instance.itemlist.Key);
        Assert.Equal(loot.outView.transform.position, key.transform.position);
        Assert.True(inventory.slotList.Slot[1].enabled);
    }

    [Fact]
    public void TabShowsOwnedSlotsKeysCycleWithWrapAndACloseUpGoesToTheHand()
    {
        Scene();
        Engine.Step();
        GameObject[] keys = { World.Obj("KeyA"), World.Obj("KeyB"), World.Obj("KeyC") };
        GameManager.instance.itemlist.Key.AddRange(keys);
        // Owning item 1 is what lights slot 1 on Tab; slot 0 stays dark because 0 is not in
        // isItem.
        GameManager.instance.isItem.Add(1);

        Key(KeyCode.Tab);
        Assert.True(inventory.canvas.enabled);
        Assert.True(inventory.slotList.Slot[1].enabled);
        Assert.False(inventory.slotList.Slot[0].enabled);
        // RTKey puts the first key on the View spot.
        inventory.RTKey();
        Assert.Equal(loot.View.transform.position, keys[0].transform.position);
        // Q steps back from index 0 and wraps to the last key, keys[2]; the key leaving view is
        // moved to outView. E then steps forward to keys[0] again.
        Key(KeyCode.Q);
        Assert.Same(keys[2], inventory.showObj);
        Assert.Equal(loot.outView.transform.position, keys[0].transform.position);
        Key(KeyCode.E);
        Assert.Same(keys[0], inventory.showObj);
        // F opens a close-up and hides the slot image. E then sends the shown key to the hand,
        // closes the inventory and ends the close-up.
        Key(KeyCode.F);
        Assert.True(inventory.CloseUp);
        Assert.False(inventory.slotList.Slot[1].enabled);
        Key(KeyCode.E);
        Assert.Equal(quick.HandPlace.transform.position, keys[0].transform.position);
        Assert.False(inventory.canvas.enabled);
        Assert.False(inventory.CloseUp);
        Quaternion held = keys[0].transform.rotation;
        // One more frame leaves the held key's rotation unchanged.
        Engine.Step();
        Assert.Equal(held, keys[0].transform.rotation);
    }

    [Fact]
    public void FTogglesTheFlashlightWhileItsSlotIsLitAndAnEmptyBatteryTurnsItOff()
    {
        Scene();
        GameObject flashlight = Item("Flashlight", 30);
        quick.Itemlist.Itemlist[0] = flashlight;
        Engine.Step();
        // With inventory slot 0 unlit, F leaves the light off.
        Key(KeyCode.F);
        Engine.Step();
        Assert.False(quick.FlashLight.activeSelf);

        inventory.slotList.Slot[0].enabled = true;
        // Drain example: from 0.05 the gauge is near 0.01 after 0.4 s, about 0.1 per second. By
        // 0.6 s it would pass zero; it is expected to sit at exactly 0 with the light off.
        GameManager.instance.FlashLightGage = 0.05f;
        Key(KeyCode.F);
        Assert.True(quick.FlashLight.activeSelf);
        Engine.Run(0.4f);
        Assert.InRange(GameManager.instance.FlashLightGage, 0.005f, 0.015f);
        Engine.Run(0.2f);
        Assert.False(quick.FlashLight.activeSelf);
        Assert.Equal(0, GameManager.instance.FlashLightGage);
    }

    [Fact]
    public void NumberKeysHighlightTheirSlotAndSetTheEquipment()
    {
        Scene();
        Engine.Step();
        GameManager.instance.isItem.Add(4);
        // Alpha4 sets Equipment to 4 and scales slot index 3 to 1.2.
        Key(KeyCode.Alpha4);
        Assert.Equal(4, GameManager.instance.Equipment);
        Assert.Equal(1.2f, quick.slot.slot[3].transform.localScale.x, 3);
        // Item 5 is not in isItem, so Equipment drops to 0. Slot 4 is still highlighted and slot 3
        // returns to scale 1; after 2.1 s slot 4's alpha reaches 0.
        Key(KeyCode.Alpha5);
        Assert.Equal(0, GameManager.instance.Equipment);
        Assert.Equal(1f, quick.slot.slot[3].transform.localScale.x, 3);
        Assert.Equal(1.2f, quick.slot.slot[4].transform.localScale.x, 3);
        Engine.Run(2.1f);
        Assert.Equal(0, quick.slot.slot[4].color.a);
    }

    [Fact]
    public void TheBatterySpriteFollowsTheGaugeQuarters()
    {
        World.Reset();
        World.GameManagerObject();
        BatteryGageUI battery = World.Make<BatteryGageUI>("Battery");
        battery.batterygage.BatteryUIPlace = World.Make<Image>("BatteryImage");
        for (int i = 0; i < 5; i++) battery.batterygage.Gagesprite[i] = new Sprite("battery" + i);
        Engine.Step();
        GameManager.instance.FlashLightGage = 60;
        Engine.Step();
        // Until item 1 is owned, the battery image gets no sprite, even with a gauge of 60.
        Assert.Null(battery.batterygage.BatteryUIPlace.sprite);
        GameManager.instance.isItem.Add(1);
        // Gauges 100, 60, 30, 5 and 0 map to sprites battery4 down to battery0 in that order.
        float[] gauges = { 100, 60, 30, 5, 0 };
        for (int i = 0; i < 5; i++)
        {
            GameManager.instance.FlashLightGage = gauges[i];
            Engine.Step();
            Assert.Equal("battery" + (4 - i), battery.batterygage.BatteryUIPlace.sprite.name);
        }
    }

    [Fact]
    public void TheFlashlightArmsFollowTheFlagAndShowTheSchoolObjective()
    {
        MissionManager missions = World.GameScene("ENGLISH");
        GameObject arms = World.Obj("FlashlightArms_Anim");
        arms.SetActive(false);
        MissionControl mc = arms.AddComponent<MissionControl>();
        mc.MissionScripts = missions;
        mc.TextKeyValue = "CT_TP";
        arms.AddComponent<StartCall>();
        Engine.Step();

        // Activating the arms sets isFlashLightOn at once and deactivating clears it. The CT_TP
        // mission text appears one step after activation.
        arms.SetActive(true);
        Assert.True(GameManager.instance.isFlashLightOn);
        Engine.Step();
        Assert.Equal("2.Mystery School", missions.MissionTitle.text);
        Assert.Equal("Press Tab to open the inventory.", missions.MissionInfo.GetComponent<TextMeshProUGUI>().text);
        arms.SetActive(false);
        Assert.False(GameManager.instance.isFlashLightOn);
    }
}
