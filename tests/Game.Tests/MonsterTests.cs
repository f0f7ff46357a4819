/*
 * Puts each monster and hazard component into a small world with a player, a GameManager and a
 * PlayerStateUI with three icons. Time is advanced with Engine.Step and Engine.Run to check AI
 * states, player HP, audio, NavMeshAgent settings, and which objects get shown or destroyed.
 * Scene() fills the static pc, ui and fm fields that the Selrelia() and Minho() builders read, so
 * it must run first in every fact. Facts switch AI behaviour through GameManager.instance flags
 * for floor, room, gym and flashlight.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Monsters and danger icons.</summary>
public class MonsterTests
{
    /// <summary>
    /// Static and overwritten by every Scene() call, so these refer to the current world only after
    /// Scene() has run in that fact.
    /// </summary>
    static PlayerController pc;
    static PlayerStateUI ui;
    static FadeManager fm;

    static void Scene()
    {
        World.Reset();
        World.Make<LocalizationManager>("Localization");
        fm = World.GameManagerObject();
        pc = World.Player(new Vector3(100, 0, 0));
        // The player's AudioSource is the noise a monster can hear. playOnAwake is cleared so it
        // stays silent until a fact calls Play.
        pc.gameObject.AddComponent<AudioSource>().clip = new AudioClip("steps", 100);
        pc.GetComponent<AudioSource>().playOnAwake = false;
        fm.PlayerCtrl = pc;
        ui = World.Make<PlayerStateUI>("StateUI");
        ui.Warning = World.Make<Image>("Warning");
        ui.Ear = World.Make<Image>("Ear");
        ui.Eye = World.Make<Image>("Eye");
    }

    /// <summary>
    /// Makes a silent AudioSource with a named clip, so a fact can assert when a monster starts or
    /// stops it.
    /// </summary>
    static AudioSource Sound(string name, float length = 10)
    {
        AudioSource a = World.Make<AudioSource>(name);
        a.clip = new AudioClip(name, length);
        a.playOnAwake = false;
        return a;
    }

    /// <summary>
    /// Makes one marker transform per x value on the x axis, used as patrol points and flight
    /// targets. Repeated values give separate objects with the same name.
    /// </summary>
    static Transform[] Points(params float[] xs) => Array.ConvertAll(xs, x => World.Obj("Point" + x, new Vector3(x, 0, 0)).transform);

    /// <summary>
    /// Builds a patrolling Selrelia tagged AI with nested distance bands: hearing within 15,
    /// tracing within 8, close within 2, attacking within 1, and a patrol point counted as reached
    /// within 3.5. Its front-of-player object starts inactive, so finding it active later marks an
    /// attack.
    /// </summary>
    static SelreliaAI Selrelia()
    {
        GameObject go = World.Obj("2FSelrelia");
        go.tag = "AI";
        go.AddComponent<NavMeshAgent>().speed = 2;
        go.AddComponent<Animator>();
        SelreliaAI ai = go.AddComponent<SelreliaAI>();
        ai.psui = ui;
        ai.Dist.SoundDetectDistance = 15;
        ai.Dist.TraceDetectDistance = 8;
        ai.Dist.ClosePlayerDistance = 2;
        ai.Dist.AttackPlayerDistance = 1;
        ai.Dist.ArriveDistance = 3.5f;
        ai.Dobj.Player = pc.gameObject;
        ai.Dobj.SelreliaFrontOfPlayer = World.Obj("SelreliaFront");
        ai.Dobj.SelreliaFrontOfPlayer.SetActive(false);
        ai.Dobj.CyclePos = Points(-1, 1);
        ai.Dsnd.TraceBGMAudio = Sound("TraceBGM");
        ai.Dsnd.SelreliaGoAudio = Sound("Scream");
        return ai;
    }

    /// <summary>
    /// After 2 seconds on floor 2, Selrelia patrols in Normal with SelreliaGoIng set, at a height
    /// between 1 and 3.1. At 11 seconds the music box is Ready, and playing its tune switches
    /// Selrelia to Detect with the scream playing. Four seconds later the agent is off and the box
    /// is NotReady, and after another 3.2 seconds Selrelia is back in Normal. A player half a unit
    /// away then triggers the front-of-player attack.
    /// </summary>
    [Fact]
    public void SelreliaPatrolsHearsAPlayingObjectGoesThereIdlesAndAttacks()
    {
        Scene();
        SelreliaAI ai = Selrelia();
        GameObject toy = World.Make<BoxCollider>("MusicBox").gameObject;
        toy.transform.position = new Vector3(0, 0, 8);
        toy.AddComponent<ObjectManager>();
        toy.AddComponent<CustomTag>();
        Animation tune = toy.AddComponent<Animation>();
        tune.AddClip(new AnimationClip("tune", 30), "tune");
        Engine.Step();
        // FloorState is set only after the first frame. Floor 2 is the floor on which these facts
        // expect Selrelia to act.
        GameManager.instance.FloorState = 2;

        Engine.Run(2);
        Assert.Equal("Normal", ai.SelreliaState);
        Assert.True(ai.SelreliaGoIng);
        Assert.InRange(ai.transform.position.y, 1, 3.1f);
        Engine.Run(9);
        Assert.Equal("Normal", ai.SelreliaState);
        Assert.Equal("Ready", toy.GetComponent<CustomTag>().Tag);
        tune.Play("tune");
        Engine.Step();
        Assert.Equal("Detect", ai.SelreliaState);
        Assert.True(ai.Dsnd.SelreliaGoAudio.isPlaying);
        Engine.Run(4);
        Assert.False(ai.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal("NotReady", toy.GetComponent<CustomTag>().Tag);
        Engine.Run(3.2f);
        Assert.Equal("Normal", ai.SelreliaState);

        ai.GetComponent<NavMeshAgent>().enabled = true;
        pc.transform.position = ai.transform.position + new Vector3(0.5f, 0, 0);
        Engine.Step();
        Assert.True(ai.Dobj.SelreliaFrontOfPlayer.activeSelf);
        // A destroyed Unity object compares equal to null, so this requires the attack to destroy
        // Selrelia.
        Assert.True(ai == null);
    }

    /// <summary>
    /// Patrol points at -8 and 8 keep Selrelia moving through the first 10.1 seconds. HP must read
    /// 60 with the player at distance 12, and 20 with the footstep sound playing at distance 6,
    /// where the state becomes Trace. Chase music starts a frame later. Once the sound stops, the
    /// agent is still on at 19.5 seconds and off a second later, still in Trace. Normal returns
    /// after 2.6 more seconds.
    /// </summary>
    [Fact]
    public void SelreliaChasesANoisyPlayerSetsHealthByDistanceAndGivesUp()
    {
        Scene();
        SelreliaAI ai = Selrelia();
        ai.Dobj.CyclePos = Points(-8, 8);
        Engine.Step();
        GameManager.instance.FloorState = 2;
        Engine.Run(10.1f);
        // It patrolled until now, so the still chase below is not taken for being stuck.
        ai.GetComponent<NavMeshAgent>().speed = 0;
        // At the origin, the player's z values are exact distances: 12 lies inside the 15 hearing
        // band but outside the 8 trace band, and 6 lies inside the trace band.
        ai.transform.position = Vector3.zero;

        pc.transform.position = new Vector3(0, 0, 12);
        Engine.Step();
        Assert.Equal(60, pc.HP);
        pc.GetComponent<AudioSource>().Play();
        pc.transform.position = new Vector3(0, 0, 6);
        Engine.Step();
        Assert.Equal(20, pc.HP);
        Assert.Equal("Trace", ai.SelreliaState);
        Engine.Step();
        Assert.True(ai.Dsnd.TraceBGMAudio.isPlaying);
        pc.GetComponent<AudioSource>().Stop();
        Engine.Run(19.5f);
        Assert.True(ai.GetComponent<NavMeshAgent>().enabled);
        Engine.Run(1);
        Assert.False(ai.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal("Trace", ai.SelreliaState);
        Engine.Run(2.6f);
        Assert.Equal("Normal", ai.SelreliaState);
    }

    /// <summary>
    /// Speed 0 keeps Selrelia at its start. With isInRoom set, a player 1.8 units away, inside the
    /// 2-unit close band, leaves it in Normal. With isInRoom cleared, the next frame brings Trace
    /// and a fully red warning icon. After the player moves away to x 100, the scream must be
    /// silent 8.1 seconds later.
    /// </summary>
    [Fact]
    public void ARunningPlayerCloseOutsideARoomStartsTheChaseButNotInsideOne()
    {
        Scene();
        SelreliaAI ai = Selrelia();
        ai.GetComponent<NavMeshAgent>().speed = 0;
        Engine.Step();
        GameManager.instance.FloorState = 2;
        Engine.Run(10.1f);
        GameManager.instance.isInRoom = true;
        pc.transform.position = ai.transform.position + new Vector3(0, 0, 1.8f);
        Engine.Step();
        Assert.Equal("Normal", ai.SelreliaState);
        GameManager.instance.isInRoom = false;
        Engine.Step();
        Assert.Equal("Trace", ai.SelreliaState);
        Assert.Equal(new Color(1, 0, 0, 1), ui.Warning.color);
        Engine.Run(2);
        pc.transform.position = new Vector3(100, 0, 0);
        Engine.Run(8.1f);
        Assert.False(ai.Dsnd.SelreliaGoAudio.isPlaying);
    }

    /// <summary>
    /// Selrelia never moves at speed 0. The agent speed is still 0 at 14.8 seconds but 1 by 15.2,
    /// with isReSet true on the animator. Setting speed back to 0 is not undone the next frame, and
    /// isReSet is false again 5 seconds later, so the reset happens only once.
    /// </summary>
    [Fact]
    public void ASelreliaStillForThreeStuckChecksIsResetOnce()
    {
        Scene();
        SelreliaAI ai = Selrelia();
        NavMeshAgent nav = ai.GetComponent<NavMeshAgent>();
        nav.speed = 0;
        Engine.Step();
        GameManager.instance.FloorState = 2;
        Engine.Run(14.8f);
        Assert.Equal(0, nav.speed);
        Engine.Run(0.4f);
        Assert.Equal(1, nav.speed);
        Assert.True(ai.GetComponent<Animator>().GetBool("isReSet"));
        nav.speed = 0;
        Engine.Step();
        Assert.Equal(0, nav.speed);
        Engine.Run(5);
        Assert.False(ai.GetComponent<Animator>().GetBool("isReSet"));
    }

    /// <summary>
    /// Builds Minho with its agent disabled and a MissionControl showing key HT405 in an English
    /// mission panel. It traces within 10, is close within 3, attacks within 1 and reaches patrol
    /// points within 0.5. Its back-walk and back-run speeds are 1 and 3, and its patrol points lie
    /// at x 0, 4 and 8.
    /// </summary>
    static MinhoAI Minho()
    {
        GameObject go = World.Obj("MinHo");
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<NavMeshAgent>().enabled = false;
        go.GetComponent<NavMeshAgent>().speed = 2;
        go.AddComponent<Animator>();
        MinhoAI ai = go.AddComponent<MinhoAI>();
        ai.psui = ui;
        ai.Dist.TraceDetectDistance = 10;
        ai.Dist.ClosePlayerDistance = 3;
        ai.Dist.AttackPlayerDistance = 1;
        ai.Dist.ArriveDistance = 0.5f;
        ai.Dist.BackWalkSpeed = 1;
        ai.Dist.BackRunSpeed = 3;
        ai.Dobj.Player = pc.gameObject;
        ai.Dobj.MinHoFrontOfPlayer = World.Obj("MinHoFront");
        ai.Dobj.MinHoFrontOfPlayer.SetActive(false);
        ai.Dobj.CyclePos = Points(0, 4, 8);
        ai.Dsnd.TraceBGMAudio = Sound("MinHoBGM");
        MissionControl mc = go.AddComponent<MissionControl>();
        mc.MissionScripts = World.MissionPanel(fm, "ENGLISH");
        mc.TextKeyValue = "HT405";
        return ai;
    }

    /// <summary>
    /// Minho stays at the origin until Shout is called. After that, PosNum must read 1 at 1.5
    /// seconds, 2 at 3 seconds and 0 at 6 seconds, so it walks the points in order and wraps to the
    /// first while in Normal.
    /// </summary>
    [Fact]
    public void MinhoWakesOnShoutAndPatrolsItsPointsInOrder()
    {
        Scene();
        MinhoAI ai = Minho();
        Engine.Step();
        Engine.Run(1);
        Assert.Equal(Vector3.zero, ai.transform.position);
        ai.Shout();
        Engine.Run(1.5f);
        Assert.Equal(1, ai.PosNum);
        Engine.Run(1.5f);
        Assert.Equal(2, ai.PosNum);
        Engine.Run(3);
        Assert.Equal(0, ai.PosNum);
        Assert.Equal(MinhoAI.DetectState.Normal, ai.ds);
    }

    /// <summary>
    /// On floor 5, with the player 20 away, Minho is in Detect with agent speed 0 and HP 60. At
    /// distance 9, inside the 10-unit trace band, it traces and HP is 20, with chase music on the
    /// next frame. Floor 6 returns it to Normal, and a player 2 away brings Trace again.
    /// PlayerInWater sets FloorState to 10 and Normal. A player 0.5 away then triggers the attack,
    /// which destroys Minho.
    /// </summary>
    [Fact]
    public void MinhoOnThePlayersFloorDetectsTracesReleasesAndAttacks()
    {
        Scene();
        MinhoAI ai = Minho();
        Collider door = World.Trigger("PrisonDoor", new Vector3(0, 0, 0));
        door.tag = "DoorTypeD";
        pc.transform.position = new Vector3(0, 0, 20);
        Engine.Step();
        ai.Shout();
        GameManager.instance.FloorState = 5;
        Engine.Step();
        Assert.Equal(MinhoAI.DetectState.Detect, ai.ds);
        Assert.Equal(60, pc.HP);
        Assert.Equal(0, ai.GetComponent<NavMeshAgent>().speed);
        pc.transform.position = new Vector3(0, 0, 9);
        Engine.Step();
        Assert.Equal(MinhoAI.DetectState.Trace, ai.ds);
        Assert.Equal(20, pc.HP);
        Engine.Step();
        Assert.True(ai.Dsnd.TraceBGMAudio.isPlaying);
        // At 12 Minho stays in Trace and at 13 it drops to Detect, so the trace is given up
        // between 12 and 13 units, beyond the 10-unit band that starts it. The mission title then
        // shows chapter 6, and the chase music stops within 2 seconds.
        pc.transform.position = new Vector3(0, 0, 12);
        Engine.Step();
        Assert.Equal(MinhoAI.DetectState.Trace, ai.ds);
        pc.transform.position = new Vector3(0, 0, 13);
        Engine.Step();
        Assert.Equal(MinhoAI.DetectState.Detect, ai.ds);
        Assert.Equal("6.Damp Subterranean Prison", ai.GetComponent<MissionControl>().MissionScripts.MissionTitle.text);
        Engine.Run(2);
        Assert.False(ai.Dsnd.TraceBGMAudio.isPlaying);

        GameManager.instance.FloorState = 6;
        Engine.Step();
        Assert.Equal(MinhoAI.DetectState.Normal, ai.ds);
        pc.transform.position = ai.transform.position + new Vector3(0, 0, 2);
        Engine.Step();
        Assert.Equal(MinhoAI.DetectState.Trace, ai.ds);
        ai.PlayerInWater();
        Assert.Equal(10, GameManager.instance.FloorState);
        Assert.Equal(MinhoAI.DetectState.Normal, ai.ds);
        Engine.Step();
        // After PlayerInWater, the agent's destination must equal the patrol point at the current
        // PosNum.
        Assert.Equal(ai.Dobj.CyclePos[ai.PosNum].position, ai.GetComponent<NavMeshAgent>().destination);
        pc.transform.position = ai.transform.position + new Vector3(0, 0, 0.5f);
        Engine.Step();
        Assert.True(ai.Dobj.MinHoFrontOfPlayer.activeSelf);
        Assert.True(ai == null);
    }

    /// <summary>
    /// Evan keeps to its patrol line, with HP 100, until EvanBool and the flashlight are both on.
    /// Then HP is 60, the agent heads to the player and its audio plays, and after 3 seconds the
    /// leech front object is shown. With the flashlight off again, Evan is back within half a unit
    /// of z 0 after 4 seconds.
    /// </summary>
    [Fact]
    public void EvanChasesWhileTheFlashlightIsOnAndShowsTheLeechUpClose()
    {
        Scene();
        GameObject go = World.Obj("Evan");
        go.AddComponent<NavMeshAgent>().speed = 4;
        go.AddComponent<Animator>();
        EvanAI evan = go.AddComponent<EvanAI>();
        evan.psui = ui;
        evan.Dist.AttackPlayerDistance = 1;
        evan.Dist.ArriveDistance = 0.5f;
        evan.Dobj.Player = pc.gameObject;
        evan.Dobj.LeechFrontOfPlayer = World.Obj("LeechFront");
        evan.Dobj.LeechFrontOfPlayer.SetActive(false);
        evan.Dobj.CyclePos = Points(-3, 3);
        evan.Dsnd.AiAudio = Sound("EvanAudio");
        pc.transform.position = new Vector3(0, 0, 10);
        Engine.Step();

        Engine.Run(1);
        Assert.Equal(100, pc.HP);
        Assert.Equal(0, evan.transform.position.z);
        evan.EvanBool = true;
        GameManager.instance.isFlashLightOn = true;
        Engine.Step();
        Assert.Equal(60, pc.HP);
        Assert.Equal(pc.transform.position, go.GetComponent<NavMeshAgent>().destination);
        Assert.True(evan.Dsnd.AiAudio.isPlaying);
        Engine.Run(3);
        Assert.True(evan.Dobj.LeechFrontOfPlayer.activeSelf);
        GameManager.instance.isFlashLightOn = false;
        Engine.Run(4);
        Assert.InRange(evan.transform.position.z, -0.5f, 0.5f);
    }

    /// <summary>
    /// The leech stays at height 5 while outside the water. Moved to the origin, inside the
    /// 50-by-50 WaterOverKnee box, it enables its agent and makes its body kinematic. Once
    /// GymOnPlayer is set it heads for the player. Within 4 more seconds the front object must be
    /// shown with its bite playing and a non-kinematic body, and both the player's
    /// CharacterController and the leech agent must be off.
    /// </summary>
    [Fact]
    public void ALeechWakesInTheWaterChasesInTheGymAndAttacksOnce()
    {
        Scene();
        pc.gameObject.AddComponent<CharacterController>();
        GameObject go = World.Obj("Leech", new Vector3(0, 5, 0));
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<NavMeshAgent>().enabled = false;
        go.GetComponent<NavMeshAgent>().speed = 5;
        go.AddComponent<Animator>();
        LeechAI leech = go.AddComponent<LeechAI>();
        leech.psui = ui;
        leech.Dist.AttackPlayerDistance = 1;
        leech.Dist.ArriveDistance = 0.5f;
        leech.Dobj.Player = pc.gameObject;
        leech.Dobj.CyclePos = Points(1, 2, 3, 4);
        GameObject front = World.Obj("LeechFront");
        front.AddComponent<TriggerControl>().fortriggergameobject = pc.gameObject;
        front.AddComponent<Rigidbody>().isKinematic = true;
        front.AddComponent<Animation>().AddClip(new AnimationClip("bite", 2), "bite");
        front.SetActive(false);
        leech.Dobj.LeechFrontOfPlayer = front;
        GameObject water = World.Make<BoxCollider>("WaterOverKnee").gameObject;
        water.tag = "WaterOverKnee";
        water.transform.localScale = new Vector3(50, 1, 50);
        pc.transform.position = new Vector3(20, 0, 0);
        Engine.Step();
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 5, 0), go.transform.position);

        go.transform.position = Vector3.zero;
        Engine.Step();
        Assert.True(go.GetComponent<NavMeshAgent>().enabled);
        Assert.True(go.GetComponent<Rigidbody>().isKinematic);
        GameManager.instance.GymOnPlayer = true;
        Engine.Run(1);
        Assert.Equal(pc.transform.position, go.GetComponent<NavMeshAgent>().destination);
        Engine.Run(4);
        Assert.True(front.activeSelf);
        Assert.True(front.GetComponent<Animation>().isPlaying);
        Assert.False(front.GetComponent<Rigidbody>().isKinematic);
        Assert.False(pc.GetComponent<CharacterController>().enabled);
        Assert.False(go.GetComponent<NavMeshAgent>().enabled);
    }

    /// <summary>
    /// A Leeches object without gravity is not dead after 31 seconds. Once gravity is on, it is
    /// dead 30.1 seconds later, and its animator speed is 0 five seconds after that. Only the
    /// object tagged ThinLeech gets a speed between 0.5 and 1.5 and a ThinState of 0 or 1; the
    /// untagged one keeps speed 7. The crawler at speed 2 over the 66.1 seconds run ends near z
    /// 132.2, inside the 131 to 133.5 range.
    /// </summary>
    [Fact]
    public void DroppedLeechesDieAndFreezeThinOnesVaryAndAttackersCrawl()
    {
        Scene();
        Leeches dropped = World.Make<Leeches>("Dropped");
        dropped.gameObject.AddComponent<Rigidbody>().useGravity = false;
        Animator body = dropped.gameObject.AddComponent<Animator>();
        ThinLeechGYM thin = World.Make<ThinLeechGYM>("Thin");
        thin.gameObject.AddComponent<Animator>().speed = 7;
        ThinLeechGYM other = World.Make<ThinLeechGYM>("Other");
        other.gameObject.AddComponent<Animator>().speed = 7;
        thin.tag = "ThinLeech";
        AttackLeeches crawler = World.Make<AttackLeeches>("Crawler");
        crawler.MoveSpeed = 2;
        Engine.Step();

        Engine.Run(31);
        Assert.False(body.GetBool("isDie"));
        dropped.GetComponent<Rigidbody>().useGravity = true;
        Engine.Run(30.1f);
        Assert.True(body.GetBool("isDie"));
        Engine.Run(5);
        Assert.Equal(0, body.speed);
        thin.SetThinState();
        other.SetThinState();
        Assert.InRange(thin.GetComponent<Animator>().speed, 0.5f, 1.5f);
        Assert.InRange(thin.GetComponent<Animator>().GetInteger("ThinState"), 0, 1);
        Assert.Equal(7, other.GetComponent<Animator>().speed);
        Assert.InRange(crawler.transform.position.z, 131, 133.5f);
    }

    /// <summary>
    /// With the player 100 away, the crow does not move in a second. At 3 units, inside its detect
    /// distance of 5, it is detected and plays CrowFlap. Within 2 seconds it has climbed and moved
    /// forward toward its targets.
    /// </summary>
    [Fact]
    public void CrowsFleeWhenThePlayerComesNear()
    {
        Scene();
        CrowControl crow = World.Make<CrowControl>("Crow");
        crow.gameObject.AddComponent<Animation>().AddClip(new AnimationClip("CrowFlap", 1), "CrowFlap");
        crow.gameObject.AddComponent<AudioSource>();
        crow.gameObject.AddComponent<Functions>();
        crow.Player = pc.transform;
        crow.DetectDistance = 5;
        // Points(0, 0, 0, 0) only supplies four transforms; all of them are moved to height 20 and
        // z 30 below.
        crow.Targets = Points(0, 0, 0, 0);
        foreach (Transform t in crow.Targets) t.position = new Vector3(0, 20, 30);
        Engine.Step();
        Engine.Run(1);
        Assert.Equal(Vector3.zero, crow.transform.position);

        pc.transform.position = new Vector3(0, 0, -3);
        Engine.Step();
        Assert.True(crow.isDetected);
        Assert.True(crow.GetComponent<Animation>().IsPlaying("CrowFlap"));
        Engine.Run(2);
        Assert.True(crow.transform.position.y > 1 && crow.transform.position.z > 1);
    }

    /// <summary>
    /// Here FollowPlayer's Player field holds the doll and cAmer holds the player camera. With the
    /// camera facing +z, the doll at z -10 is behind it and covers about 2 units in a second at
    /// FollowSpeed 2. The eyes at x 5 turn toward the camera at the origin, a direction of -x,
    /// which is yaw 270. Turning the camera to yaw 180 faces the doll: its agent speed is 0, and
    /// its animator is disabled 3.1 seconds later.
    /// </summary>
    [Fact]
    public void TheDollFollowsOnlyWhenUnseenAndTurnsToItsTarget()
    {
        Scene();
        GameObject doll = World.Obj("Doll", new Vector3(0, 0, -10));
        doll.AddComponent<NavMeshAgent>().enabled = false;
        doll.AddComponent<Animator>();
        Transform cam = World.Obj("PlayerCamera").transform;
        FollowPlayer follow = World.Make<FollowPlayer>("DollBrain");
        follow.Player = doll.transform;
        follow.cAmer = cam;
        follow.FollowSpeed = 2;
        DoolLookAt eyes = World.Make<DoolLookAt>("DollEyes");
        eyes.transform.position = new Vector3(5, 0, 0);
        eyes.fp = follow;
        eyes.obj = cam;
        eyes.dt = DoolLookAt.DollType.Eye;
        Engine.Step();
        Engine.Step();
        Assert.Equal(Quaternion.identity, eyes.transform.rotation);

        follow.DollStart = true;
        Engine.Run(1);
        Assert.InRange(doll.transform.position.z, -8.1f, -7.9f);
        Assert.Equal(270, eyes.transform.eulerAngles.y, 1);
        cam.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Run(1);
        Assert.Equal(0, doll.GetComponent<NavMeshAgent>().speed);
        Engine.Run(3.1f);
        Assert.False(doll.GetComponent<Animator>().enabled);
    }

    /// <summary>
    /// A target straight ahead at z 5 must log In, and the same target moved to x 5 must log Out.
    /// Console output is captured around both frames and restored in finally.
    /// </summary>
    [Fact]
    public void DollCheckLogsWhetherItsTargetIsInFront()
    {
        Scene();
        DollCheck check = World.Make<DollCheck>("DollCheck");
        check.target = World.Obj("Target", new Vector3(0, 0, 5)).transform;
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Engine.Step();
            check.target.position = new Vector3(5, 0, 0);
            Engine.Step();
        }
        finally { Console.SetOut(console); }
        Assert.Contains("In", log.ToString());
        Assert.Contains("Out", log.ToString());
    }

    /// <summary>
    /// On its first frame the ghost must bring HP to 60 and play its third sound. After the player
    /// enters its trigger, the ghost object is destroyed.
    /// </summary>
    [Fact]
    public void TheGhostScaresOnStartAndGoesWhenTouched()
    {
        Scene();
        TCGhost ghost = World.Trigger("Ghost", Vector3.zero).gameObject.AddComponent<TCGhost>();
        ghost.audioSource = Sound("a");
        ghost.audioSource2 = Sound("b");
        ghost.audioSource3 = Sound("c");
        ghost.Player = pc.transform;
        Engine.Step();
        Assert.Equal(60, pc.HP);
        Assert.True(ghost.audioSource3.isPlaying);
        World.Enter(pc, ghost);
        Engine.Step();
        Assert.True(ghost == null);
    }

    /// <summary>
    /// AIAttack's first frame must disable the PlayerController, zero the mouse X sensitivity, show
    /// the light and limit the main camera to the Zombie layer. Attack then sets the blood amount
    /// to 1 and shows both the dead and demo panels.
    /// </summary>
    [Fact]
    public void AnAttackFreezesControlsThenBleedsAndShowsTheDeadAndDemoPanels()
    {
        Scene();
        Camera cam = World.Make<Camera>("MainCamera");
        cam.tag = "MainCamera";
        cam.gameObject.AddComponent<CameraBloodEffect>();
        MouseLook look = pc.gameObject.AddComponent<MouseLook>();
        AIAttack attack = World.Make<AIAttack>("DEMOALEX");
        attack.pc = pc;
        attack.ml = look;
        attack.hfpsGm = fm.GetComponent<HFPS_GameManager>();
        attack.ShowLight = World.Obj("ShowLight");
        attack.ShowLight.SetActive(false);
        attack.DEMOPANEL = World.Obj("DemoPanel");
        attack.DEMOPANEL.SetActive(false);
        Engine.Step();

        Assert.False(pc.enabled);
        Assert.Equal(0, look.sensitivityX);
        Assert.True(attack.ShowLight.activeSelf);
        Assert.Equal(LayerMask.GetMask("Zombie"), cam.cullingMask);
        attack.Attack();
        Assert.Equal(1, cam.GetComponent<CameraBloodEffect>().bloodAmount);
        Assert.True(attack.hfpsGm.DeadPanel.activeSelf);
        Assert.True(attack.DEMOPANEL.activeSelf);
    }

    /// <summary>
    /// At speed 1 the cockroach covers about 9.9 units of z in 9.9 seconds and is still active. By
    /// 10.1 seconds it has been deactivated.
    /// </summary>
    [Fact]
    public void ACockroachRunsForTenSecondsThenGoes()
    {
        Scene();
        CockroachGo roach = World.Make<CockroachGo>("Cockroach");
        roach.sPeed = 1;
        Engine.Step();
        Engine.Run(9.9f);
        Assert.InRange(roach.transform.position.z, 9.8f, 10);
        Assert.True(roach.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(roach.gameObject.activeSelf);
    }

    /// <summary>
    /// Each call changes only the icon named by its StateType: EnableState makes it white,
    /// DangerState full red, and DisableState grey at 84/255 per channel.
    /// </summary>
    [Fact]
    public void StateIconsTurnWhiteGreyOrRed()
    {
        Scene();
        ui.EnableState(PlayerStateUI.StateType.Eye);
        ui.DangerState(PlayerStateUI.StateType.Ear);
        ui.DisableState(PlayerStateUI.StateType.Warning);
        Assert.Equal(Color.white, ui.Eye.color);
        Assert.Equal(new Color(1, 0, 0, 1), ui.Ear.color);
        Assert.Equal(new Color(84f / 255, 84f / 255, 84f / 255, 1), ui.Warning.color);
    }
}
