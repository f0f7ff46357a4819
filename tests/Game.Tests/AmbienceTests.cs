using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Settings and ambience.</summary>
public class AmbienceTests
{
    [Fact]
    public void BrightnessAndVolumesApplyAtOnce()
    {
        World.Reset();
        World.GameManagerObject();
        Light sun = World.Make<Light>("Sun");
        sun.gameObject.AddComponent<BrightControl>();
        AudioSource effect = World.Make<AudioSource>("Effect");
        effect.tag = "EffectVol";
        effect.gameObject.AddComponent<SoundCtrl>();
        AudioSource music = World.Make<AudioSource>("Music");
        music.tag = "BGM";
        music.gameObject.AddComponent<SoundCtrl>();
        Engine.Step();
        GameManager.instance.BrightValue = 0.8f;
        GameManager.instance.MasterVolume = 0.5f;
        GameManager.instance.EffectVolume = 0.6f;
        GameManager.instance.BGMVolume = 0.2f;
        Engine.Step();
        Assert.Equal(0.8f, sun.intensity);
        Assert.Equal(0.3f, effect.volume, 4);
        Assert.Equal(0.1f, music.volume, 4);
    }

    [Fact]
    public void AFlickeringLightFlashesSixTimesThenGoesDark()
    {
        World.Reset();
        Light lamp = World.Make<Light>("Lamp");
        lamp.intensity = 1;
        lamp.gameObject.AddComponent<LightControl>();
        List<float> seen = new List<float> { 1 };
        List<int> frames = new List<int> { -1 };
        for (int i = 0; i < 400; i++)
        {
            Engine.Step(0.01f);
            if (seen[seen.Count - 1] != lamp.intensity) { seen.Add(lamp.intensity); frames.Add(i); }
        }
        int dark = seen.IndexOf(0);
        Assert.Equal(7, dark);
        Assert.Equal(frames[6] + 1, frames[7]);
        for (int i = 1; i < dark; i++) Assert.InRange(seen[i], 2, 3);
        Assert.True(seen.Count > dark + 1);
        Assert.InRange(seen[dark + 1], 2, 3);
    }

    [Fact]
    public void ACloseLightTurnsOnWhileSomethingIsNear()
    {
        World.Reset();
        PlayerController pc = World.Player(new Vector3(0, 0, -10));
        CloserLight closer = World.Trigger("LampZone", Vector3.zero).gameObject.AddComponent<CloserLight>();
        closer.PointLight = World.Make<Light>("Point");
        closer.PointLight.enabled = false;
        Engine.Step();
        World.Enter(pc, closer);
        Engine.Step();
        Assert.True(closer.PointLight.enabled);
        World.Leave(pc, new Vector3(0, 0, -10));
        Assert.False(closer.PointLight.enabled);
    }

    [Fact]
    public void ParticlesTakeTheSunsColourWithTheirOwnAlpha()
    {
        World.Reset();
        Light sun = World.Make<Light>("Sun");
        sun.tag = "Sun";
        sun.color = new Color(1, 0.5f, 0.25f);
        ParticleSystem dust = World.Make<ParticleSystem>("Dust");
        ParticleSystem.MainModule main = dust.main;
        main.startColor = new Color(0, 0, 0, 0.4f);
        dust.gameObject.AddComponent<ParticlesAutoColor>();
        Engine.Step();
        Assert.Equal(new Color(1, 0.5f, 0.25f, 0.4f), dust.main.startColor.color);
        Assert.True(dust.emission.enabled);
        Assert.True(dust.isPlaying);
    }

    [Fact]
    public void KerningSwitchesOnOAndP()
    {
        World.Reset();
        TextMeshProUGUI text = World.Make<TextMeshProUGUI>("Text");
        text.gameObject.AddComponent<TextMeshOnOff>();
        Engine.Step();
        Assert.True(text.enableKerning);
        Engine.Press(KeyCode.O);
        Engine.Step();
        Assert.False(text.enableKerning);
        Engine.Press(KeyCode.P);
        Engine.Step();
        Assert.True(text.enableKerning);
    }

    [Fact]
    public void EachWheelStepMovesACarouselItemOnePlaceAndWraps()
    {
        World.Reset();
        GameObject item = World.Obj("Slot", new Vector3(1600, 83.5f, 178));
        item.AddComponent<RectTransform>();
        item.AddComponent<ItemUIMove>();
        GameObject between = World.Obj("SlotBetween", new Vector3(1680, 83.5f, 178));
        between.AddComponent<RectTransform>();
        between.AddComponent<ItemUIMove>();
        Engine.Step();
        float[][] places = { new[] { 1729f, 1735f }, new[] { 1810f, 1815f }, new[] { 1646f, 1660f } };
        foreach (float[] place in places)
        {
            Engine.SetAxis("Mouse ScrollWheel", 1);
            Engine.Step();
            Engine.SetAxis("Mouse ScrollWheel", 0);
            Engine.Run(1.5f);
            Assert.InRange(item.transform.position.x, place[0], place[1]);
            Assert.Equal(place[0] == 1729 ? 0.8009622f : 0.5f, item.transform.localScale.x, 4);
        }
        Assert.InRange(between.transform.position.x, 1729, 1740);
    }

    [Fact]
    public void AnimationTestPlaysOncePerSwitch()
    {
        World.Reset();
        Animation anim = World.Make<Animation>("Anim");
        anim.AddClip(new AnimationClip("wave", 1), "wave");
        AnimationTest test = anim.gameObject.AddComponent<AnimationTest>();
        Engine.Step();
        Assert.False(anim.isPlaying);
        test.AnimStart = true;
        Engine.Step();
        Assert.True(anim.isPlaying);
        Assert.False(test.AnimStart);
    }

    [Fact]
    public void AnExplosionPushesEachBodyAwayAndSounds()
    {
        World.Reset();
        Rigidbody left = World.Make<Rigidbody>("Left");
        left.transform.position = new Vector3(-2, 0, 0);
        Rigidbody front = World.Make<Rigidbody>("Front");
        front.transform.position = new Vector3(0, 0, 3);
        GameObject blast = World.Obj("Blast");
        blast.AddComponent<AudioSource>().clip = new AudioClip("boom", 3);
        blast.GetComponent<AudioSource>().playOnAwake = false;
        Boom.BoomSystem boom = blast.AddComponent<Boom.BoomSystem>();
        boom.BoomForce = 100;
        boom.ForceDistance = 10;
        boom.tempObj = new[] { left.gameObject, front.gameObject };
        Engine.Step();
        Assert.True(left.velocity.x < 0);
        Assert.True(front.velocity.z > 0);
        Assert.True(blast.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheLockerKeepsReplayingItsSoundAndTheColliderFollowsThePlayer()
    {
        World.Reset();
        Functions sounds = World.Make<Functions>("Locker");
        sounds.anotherAudio = sounds.gameObject.AddComponent<AudioSource>();
        for (int i = 0; i < 4; i++) sounds.audioClips[i] = new AudioClip("knock" + i, 0.5f);
        LockerInSound locker = sounds.gameObject.AddComponent<LockerInSound>();
        Transform body = World.Obj("Body", new Vector3(3, 1, 2)).transform;
        body.rotation = Quaternion.Euler(0, 90, 0);
        MoveCollider follower = World.Make<MoveCollider>("Follower");
        follower.bPlayerPos = body;
        Engine.Step();
        Assert.False(sounds.anotherAudio.isPlaying);
        locker.isStart = true;
        Engine.Step();
        Assert.True(sounds.anotherAudio.isPlaying);
        Engine.Run(0.6f);
        Assert.True(sounds.anotherAudio.isPlaying);
        Assert.Equal(body.position, follower.transform.position);
        Assert.Equal(body.rotation, follower.transform.rotation);
    }
}
