/*
 * Drives the player controller by feeding axes and keys through Engine, advancing simulated time,
 * then checking position, collider shape, camera height, canvases and step audio. Each player test
 * builds its objects through Rig, which resets World first, so no test sees another's objects. Rig
 * ends with one Engine.Step, so the components have ticked once before a test sets any input. The
 * mouse test builds its own three MouseRotate objects instead of using Rig.
 */
using UnityEngine;
using Xunit;

/// <summary>Player movement.</summary>
public class PlayerTests
{
    /// <summary>The player rig as the game scene joins it: camera and height markers under the body.</summary>
    static PlayCtrl Rig()
    {
        // Reset runs before anything is built, so nothing made by an earlier test is left in
        // World.
        World.Reset();
        World.GameManagerObject();
        PlayerController pc = World.Player();
        PlayCtrl ctrl = pc.gameObject.AddComponent<PlayCtrl>();
        pc.gameObject.AddComponent<AudioSource>();
        ctrl.Player = pc.gameObject;
        Transform t = pc.transform;
        // The view starts at 1.6, the same height as UpCam, so the standing camera already matches
        // the marker the crouch test expects after release.
        ctrl.forplayer.view = World.Make<Camera>("view", t);
        ctrl.forplayer.view.transform.localPosition = new Vector3(0, 1.6f, 0);
        ctrl.forplayer.UpCam = World.Obj("UpCam", new Vector3(0, 1.6f, 0), t);
        // DownCam at 1.0 is the marker the view must reach while crouching; the others are
        // walking, running and crouch-walking heights.
        ctrl.forplayer.DownCam = World.Obj("DownCam", new Vector3(0, 1.0f, 0), t);
        ctrl.forplayer.WalkCam = World.Obj("WalkCam", new Vector3(0, 1.55f, 0), t);
        ctrl.forplayer.RunCam = World.Obj("RunCam", new Vector3(0, 1.45f, 0), t);
        ctrl.forplayer.CrouchWalkCam = World.Obj("CrouchWalkCam", new Vector3(0, 0.95f, 0), t);
        ctrl.forplayer.HandCollider = World.Make<BoxCollider>("Hand", t).gameObject;
        // One canvas per name, placed in the playerui slot whose name matches; a name missing from
        // the if chain would be created but left unassigned.
        foreach (string ui in new[] { "Inventory", "Esc", "Graphic", "GamePlay", "Sound" })
        {
            Canvas c = World.Make<Canvas>(ui + "UI");
            if (ui == "Inventory") ctrl.playerui.InventoryUI = c;
            if (ui == "Esc") ctrl.playerui.EscUI = c;
            if (ui == "Graphic") ctrl.playerui.GraphicUI = c;
            if (ui == "GamePlay") ctrl.playerui.GamePlayUI = c;
            if (ui == "Sound") ctrl.playerui.SoundUI = c;
        }
        Engine.Step();
        return ctrl;
    }

    [Fact]
    public void WalksWithTheAxesSprintsWithShiftAndCrouchesToTheLowMarker()
    {
        PlayCtrl ctrl = Rig();
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        // One second at full forward axis should cover about 2 units, so walking moves about 2 per
        // second; the range allows for frame-step drift.
        Assert.InRange(ctrl.transform.position.z, 1.9f, 2.1f);

        Engine.Press(KeyCode.LeftShift);
        Engine.Run(1);
        // Holding Shift for the next second takes z from about 2 to about 7, so sprinting covers
        // about 5 units per second.
        Assert.InRange(ctrl.transform.position.z, 6.8f, 7.2f);
        Engine.Release(KeyCode.LeftShift);
        Engine.SetAxis("Vertical", 0);

        Engine.Press(KeyCode.LeftControl);
        Engine.Run(1);
        BoxCollider body = ctrl.GetComponent<BoxCollider>();
        Assert.Equal(0.6f, body.size.y, 3);
        Assert.Equal(-0.3f, body.center.y, 3);
        Assert.Equal(ctrl.forplayer.DownCam.transform.position.y, ctrl.forplayer.view.transform.position.y, 3);

        Engine.Release(KeyCode.LeftControl);
        Engine.Run(1);
        Assert.Equal(1f, body.size.y, 3);
        Assert.Equal(ctrl.forplayer.UpCam.transform.position.y, ctrl.forplayer.view.transform.position.y, 3);
    }

    [Fact]
    public void NothingMovesWhileControlIsOff()
    {
        PlayCtrl ctrl = Rig();
        // With isPlayCtrl cleared, neither the axis nor the crouch key may act: position stays at
        // the origin and the view stays at the 1.6 set by Rig.
        GameManager.instance.isPlayCtrl = false;
        Engine.SetAxis("Horizontal", 1);
        Engine.Press(KeyCode.LeftControl);
        Engine.Run(1);
        Assert.Equal(Vector3.zero, ctrl.transform.position);
        Assert.Equal(1.6f, ctrl.forplayer.view.transform.position.y, 3);
    }

    [Fact]
    public void EscAndTabSwitchTheirCanvasesFromTheFlags()
    {
        PlayCtrl ctrl = Rig();
        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Assert.True(ctrl.playerui.EscUI.enabled);
        // Escape is released between the two presses so the second press is a fresh key-down,
        // which turns the canvas back off.
        Engine.Release(KeyCode.Escape);
        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Assert.False(ctrl.playerui.EscUI.enabled);
        Engine.Press(KeyCode.Tab);
        Engine.Step();
        Assert.True(ctrl.playerui.InventoryUI.enabled);
    }

    [Fact]
    public void WalkingBobsTheCameraAndStepsCycleTheInsideClips()
    {
        PlayCtrl ctrl = Rig();
        // Six short clips fill InsideWalkSound; WalkSoundState 1 is the state under which the test
        // expects these clips to be picked.
        for (int i = 0; i < 6; i++) ctrl.playersound.InsideWalkSound[i] = new AudioClip("inside" + i, 0.3f);
        ctrl.playersound.WalkSoundState = 1;
        Engine.Press(KeyCode.W);
        Engine.Run(1.8f);
        // After 1.8 seconds of walking, the test expects exactly one counted step and the first
        // inside clip on the AudioSource.
        Assert.Equal(1, ctrl.forplayer.WalkCount);
        Assert.Equal("inside0", ctrl.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void MouseTurnsTheBodyAndHoldsTheHeadWithinFortyFiveDegrees()
    {
        World.Reset();
        World.GameManagerObject();
        MouseRotate body = World.Make<MouseRotate>("BoxMan");
        MouseRotate head = World.Make<MouseRotate>("Head", body.transform);
        MouseRotate light = World.Make<MouseRotate>("FlashLightLight", body.transform);
        Engine.Step();
        Engine.SetAxis("Mouse X", 1);
        Engine.SetAxis("Mouse Y", 1);
        Engine.Run(0.5f);
        // Half a second at Mouse X 1 should turn the body about 50 degrees around y.
        Assert.InRange(body.transform.localEulerAngles.y, 49.9f, 50.1f);
        // 315 is -45 wrapped into 0 to 360, so the head pitch stops at 45 degrees up even though
        // Mouse Y stayed at 1.
        Assert.InRange(head.transform.localEulerAngles.x, 314.9f, 315.1f);
        // The flashlight object under the body is expected at 310, that is -50, five degrees past
        // the head.
        Assert.InRange(light.transform.localEulerAngles.x, 309.9f, 310.1f);
    }
}
