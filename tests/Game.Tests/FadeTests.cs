/*
 * Drives FadeManager through timed fades and checks what it switches while the screen is dark. It
 * also checks that ObjectActive shows and hides a room's child as the player crosses the room's
 * trigger. Each test builds the world and sets fields by hand. It takes one Engine.Step so
 * start-up code runs, then advances time with Engine.Run to sample state during the fade and after
 * it.
 */
using UnityEngine;
using Xunit;

/// <summary>Screen fades and chapter moves.</summary>
public class FadeTests
{
    [Fact]
    public void TrickLoadingFadeOpensTheGymWhileDarkThenHandsControlBack()
    {
        World.Reset();
        FadeManager fm = World.GameManagerObject();
        PlayerController pc = World.Player();
        fm.PlayerCtrl = pc;
        fm.GYM = World.Obj("GYM");
        fm.GYM.SetActive(false);
        fm.Floor3F = World.Obj("3F");
        fm.Floor3F.SetActive(false);
        Engine.Step();

        GameManager.instance.FloorState = 4;
        pc.enabled = false;
        fm.FadeOutTime = 0.5f;
        fm.FadeInTime = 0.5f;
        fm.func = FadeManager.function.Play;
        fm.func_n = FadeManager.funcname.TrickLoading;
        fm.isStart = true;

        // At 0.24 s into a 0.5 s fade-out, a linear ramp would give alpha 0.48, which is inside
        // the asserted 0.4–0.6. The gym must stay hidden until the screen is dark.
        Engine.Run(0.24f);
        Assert.InRange(fm.tempimg.color.a, 0.4f, 0.6f);
        Assert.False(fm.GYM.activeSelf);
        // By 0.54 s the fade-out has ended: the gym is shown, 3F is hidden and the disabled player
        // is re-enabled, all before the fade-in ends at about 1 s.
        Engine.Run(0.3f);
        Assert.True(fm.GYM.activeSelf);
        Assert.False(fm.Floor3F.activeSelf);
        Assert.True(pc.enabled);
        Engine.Run(0.6f);
        Assert.True(fm.tempimg.color.a <= 0.01f);
        // The finished fade writes 1.5 back to FadeOutTime and clears func, leaving the manager
        // idle.
        Assert.Equal(1.5f, fm.FadeOutTime);
        Assert.Equal(FadeManager.function.Empty, fm.func);
    }

    [Fact]
    public void ObjectActiveShowsAndHidesTheSceneryChildAsThePlayerPasses()
    {
        World.Reset();
        World.GameManagerObject();
        PlayerController pc = World.Player(new Vector3(0, 0, -10));
        World.Make<BoxCollider>("Sensor", pc.transform).gameObject.AddComponent<ObjectActive>();
        Collider room = World.Trigger("Room", new Vector3(0, 0, 0));
        // The OptimizeActive tag marks the room whose children the player's sensor toggles.
        room.tag = "OptimizeActive";
        GameObject inside = World.Obj("Furniture", Vector3.zero, room.transform);
        inside.SetActive(false);
        Engine.Step();

        World.Enter(pc, room);
        Assert.True(inside.activeSelf);
        World.Leave(pc, new Vector3(0, 0, -10));
        Assert.False(inside.activeSelf);
    }

    [Fact]
    public void TheOpeningFadeHidesTheFloorOneObjectsAndResetsTheManager()
    {
        FadeManager fm = World.GameScene("ENGLISH").fm;
        fm.func = FadeManager.function.Play;
        fm.FloorOnes = new[] { World.Obj("Classroom"), World.Obj("Hall") };
        Time.timeScale = 0.5f;
        Engine.Step();
        Assert.Equal(FadeManager.funcname.EnableObject, fm.func_n);

        // At 2.8 s the floor-one objects are still shown. By 3.2 s both are hidden, and by 5.4 s
        // func is Empty and Time.timeScale is back to 1 from the 0.5 set above.
        Engine.Run(2.8f);
        Assert.True(fm.FloorOnes[0].activeSelf);
        Engine.Run(0.4f);
        Assert.False(fm.FloorOnes[0].activeSelf || fm.FloorOnes[1].activeSelf);
        Engine.Run(2.2f);
        Assert.Equal(FadeManager.function.Empty, fm.func);
        Assert.Equal(1f, Time.timeScale);
    }
}
