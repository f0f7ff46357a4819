/*
 * Two xUnit tests build small scenes with the World helpers and advance Engine time. The first
 * puts a player outside a water trigger, swims it in until oxygen and health run out, then leaves
 * and waits for the gauge to refill. The second checks that water silences an object's audio and
 * that enabling a waterfall reveals a notebook.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Underwater oxygen.</summary>
public class WaterTests
{
    [Fact]
    public void TheCameraInWaterSwimsDrainsTheGaugeCostsHealthAndDiesOnTheTenthBreath()
    {
        World.Reset();
        FadeManager fm = World.GameManagerObject();
        HFPS_GameManager hfps = fm.GetComponent<HFPS_GameManager>();
        // The player starts at z = -20, outside the 10-unit water box at the origin, so nothing
        // reacts until World.Enter.
        PlayerController pc = World.Player(new Vector3(0, 0, -20));
        InWaterPlayerController swim = pc.gameObject.AddComponent<InWaterPlayerController>();
        pc.gameObject.AddComponent<CharacterController>().enabled = false;
        swim.enabled = false;
        swim.speed = 2;
        BoxCollider cam = World.Make<BoxCollider>("MainCamera", pc.transform);
        cam.tag = "MainCamera";
        WaterCheck water = World.Trigger("Water", Vector3.zero).gameObject.AddComponent<WaterCheck>();
        water.transform.localScale = new Vector3(10, 10, 10);
        water.pc = pc;
        water.iwpc = swim;
        water.hfpsGm = hfps;
        water.oxygenSecondinwater = 1;
        water.oxygenSecondoutside = 1;
        water.oxygenSlider = World.Make<Slider>("OxygenSlider");
        water.OxygenGageBar = World.Obj("OxygenBar");
        // Both gauge bars start hidden so the later asserts show that the water turned them on.
        water.OxygenGageBar.SetActive(false);
        water.RedOxygenGageBar = World.Obj("RedBar");
        FadeManager red = water.RedOxygenGageBar.AddComponent<FadeManager>();
        red.tempimg = water.RedOxygenGageBar.AddComponent<Image>();
        red.FadeOutTime = red.FadeInTime = 0.5f;
        water.RedOxygenGageBar.SetActive(false);
        water.fcs = World.Make<Functions>("Breath");
        water.fcs.anotherAudio = water.fcs.gameObject.AddComponent<AudioSource>();
        water.MainCam = World.Make<CameraBloodEffect>("BloodCam");
        // Three seconds outlasts the 1.5 s fade-out and 1 s fade-in that World.GameManagerObject
        // sets.
        Engine.Run(3);

        World.Enter(pc, water);
        Assert.Equal(5, RenderSettings.fogEndDistance);
        Assert.False(pc.enabled);
        Assert.True(swim.enabled);
        Assert.True(water.OxygenGageBar.activeSelf);
        Engine.Run(0.5f);
        // With one second of oxygen, half a second in water leaves about 0.5.
        Assert.InRange(pc.oxygenGage, 0.45f, 0.55f);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(0.6f);
        Engine.SetAxis("Vertical", 0);
        // Entered at z = 0, speed 2 for 0.6 s gives about 1.2.
        Assert.InRange(pc.transform.position.z, 1.1f, 1.3f);
        // After 1.1 s in water the gauge is empty and health has started to fall.
        Assert.Equal(80, pc.HP);
        Assert.True(water.RedOxygenGageBar.activeSelf);
        Engine.Run(8);
        Assert.Equal(0, pc.HP);
        // With blood at 0.2 and the dead panel still hidden, the death screen does not appear the
        // moment HP reaches 0.
        Assert.Equal(0.2f, water.MainCam.bloodAmount, 3);
        Assert.False(hfps.DeadPanel.activeSelf);
        Engine.Run(10);
        Assert.Equal(1.2f, water.MainCam.bloodAmount, 3);
        Assert.True(hfps.DeadPanel.activeSelf);

        // At z = -20 the player is outside the volume again, so fog, controllers and blood return
        // to their dry values.
        World.Leave(pc, new Vector3(0, 0, -20));
        Assert.True(pc.enabled);
        Assert.False(swim.enabled);
        Assert.Equal(12, RenderSettings.fogEndDistance);
        Assert.Equal(0, water.MainCam.bloodAmount);
        Assert.False(water.RedOxygenGageBar.activeSelf);
        Engine.Run(1.2f);
        // With oxygenSecondoutside at 1, 1.2 s is expected to refill the gauge and hide its bar.
        Assert.True(pc.oxygenGage >= 1);
        Assert.False(water.OxygenGageBar.activeSelf);
    }

    [Fact]
    public void WaterStopsTheCctvNoiseAndTheWaterfallShowsTheNotebook()
    {
        World.Reset();
        AudioSource noise = World.Make<AudioSource>("noisecctv");
        noise.clip = new AudioClip("noise", 60);
        // The collider and rigidbody let the trigger register this object, and y = 10 keeps it
        // outside until Enter.
        noise.gameObject.AddComponent<BoxCollider>();
        noise.gameObject.AddComponent<Rigidbody>();
        noise.gameObject.AddComponent<AudioStopInWater>();
        noise.transform.position = new Vector3(0, 10, 0);
        Collider volume = World.Trigger("Water", Vector3.zero);
        // This volume has no WaterCheck, so only its tag marks it as water.
        volume.tag = "Water Volume";
        GameObject notebook = World.Obj("BrokenNotebook");
        notebook.SetActive(false);
        GameObject waterfall = World.Obj("Waterfall");
        waterfall.SetActive(false);
        waterfall.AddComponent<WaterFallStart>().brokenNotebook = notebook;
        Engine.Step();

        Assert.True(noise.isPlaying);
        World.Enter(noise, volume);
        Assert.False(noise.isPlaying);
        waterfall.SetActive(true);
        Assert.True(notebook.activeSelf);
    }
}
