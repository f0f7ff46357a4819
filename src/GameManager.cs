/*
 * Holds scene-wide game state reached through the static instance: progress flags, counters,
 * settings defaults, item lists, player pose, and a play-time clock. Awake keeps the first
 * instance; a later GameManager only logs and stays in the scene without replacing it. Update
 * advances the clock each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameManager : MonoBehaviour {

	public static GameManager instance;

    /// <summary>
    /// Other scripts cast csn to int to index object arrays, so reordering these values changes
    /// which object is chosen.
    /// </summary>
    public enum CutSceneName
    {
        AOLab,
        OOLab,
        Gym,
        Exit,
        PrisonOut,
        WaterFall,
        GameClear,
        Library
    }
    public CutSceneName csn;

    [Serializable]
    public class ItemList
    {
        public List<GameObject> Item = new List<GameObject>();
        public List<GameObject> Key = new List<GameObject>();
        public List<GameObject> Floorplan = new List<GameObject>();
        public List<GameObject> Clue = new List<GameObject>();

        public GameObject[] ListItem = new GameObject[5];
        public GameObject[] ListKey = new GameObject[10];
        public GameObject[] ListClue = new GameObject[10];
        public GameObject[] ListFloorplan = new GameObject[3];
    }

    /// <summary>
    /// Read as 1, 3 and 4 by floor logic elsewhere; 3 and 4 select Floor3F and GYM.
    /// </summary>
    public int FloorState = 1;
    public bool isSchoolUSB = false;
    public int chapterName;

    public bool isStart;
    public bool isinstance;
    public bool SelreliaGoBack;
    public bool SelreliaStart;
    public bool MinHoStart;

    public int hour, minute;
    public float seconds;

    public bool isinSaveRoom2F;
    public bool isXRoomStart;
    public int TapeCount;
    public int dollStart;

    public bool isInRoom;
    public bool GymOnPlayer;
    public int LeverCount;
    public bool isMainFuse;

    public bool isFlashLightOn;

    /// <summary>
    /// GoPrison resets this to 0, and the "MainDoor" HP rule in Functions checks whether it is
    /// below 1.
    /// </summary>
    public int USBCount;
    public int FuseCount;
    public bool inWater;

    /// <summary>
    /// Defaults for brightness, mouse sensitivity and volumes. Volumes start at half.
    /// </summary>
    public float BrightValue = 0.5f;
    public float MouseLookSensitivity = 150;
    public float MasterVolume = 0.5f;
    public float BGMVolume = 0.5f;
    public float EffectVolume = 0.5f;

    public bool isMap;

    public bool[] isTrigger = new bool[8];

    public bool isLockerTxt;
    public bool isHideHint;
    public bool isGhostHand;
    public bool HintHR;

    public bool isNewGame;
    public bool isSecond;
    public List<int> isItem = new List<int>();

    public float FlashLightGage = 100;
    public int Quailty;

    public bool isLoad;
    public bool isSave;
    public bool isESC;
    public bool isGraphic;
    public bool isControl;
    public bool isLanguage;

    public int SetMainMenu = 1;
    public List<int> KeyState = new List<int>();

    public bool isMainDoor;

    public bool isGetItem;

    public ItemList itemlist = new ItemList();

    public Vector3 PlayerPosition;
    public Quaternion PlayerRotation;

    public bool PlayerImg;
    public int Equipment;

    public bool isitemmode;

    public bool endanim;

    public int SampleCount;
    public bool[] SaveViewSample = new bool[5];

    public int CheckListNum;
    public int mapCount;

    /// <summary>
    /// Passed by GoPrison into MissionText as the wait and fade durations for the chapter title.
    /// </summary>
    public float MissionFadeWaitTime;
    public float MissionFadeTime;

    public bool[] tutorialsucess = new bool[4];
    public bool isPlayCtrl = true;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("null data");
        }
    }

    /// <summary>
    /// Play-time clock driven by scaled deltaTime, so it stops while timeScale is 0. Seconds reset
    /// to 0 rather than subtracting 60, so 60.02 becomes 0 and the extra 0.02 s is dropped.
    /// </summary>
    private void Update()
    {
        seconds += Time.deltaTime;
        if(seconds >= 60)
        {
            minute++;
            seconds = 0;
        }

        // Hours have no upper limit.
        if(minute >= 60)
        {
            hour++;
            minute = 0;
        }
    }
}
