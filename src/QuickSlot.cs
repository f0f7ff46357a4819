/*
 * Drives a seven-slot quick bar. Number keys 1 to 7 highlight a slot, and keys 3 to 7 also set
 * GameManager.Equipment to their number when isItem contains it. Each press restarts a two-second
 * window in which slot alpha fades by 10% per frame, and after the window the slots turn
 * transparent. F toggles a flashlight that drains GameManager.FlashLightGage and switches off at
 * zero. Inventorys decides whether keys 1 and 2 and the flashlight respond.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using Debug = UnityEngine.Debug;
using System;

public class QuickSlot : MonoBehaviour
{
    /// <summary>
    /// Gauge units drained per second of flashlight use; a gauge of 1 lasts about 10 s.
    /// </summary>
    private const float FLGDecreaseSpeed = 0.1f;

    public GameObject HandPlace;

    public GameObject FlashLight;
    public GameObject outView;

    private bool isFlashLightOn;

    public ItemList Itemlist = new ItemList();
    public ItemSound itemsound = new ItemSound();

    public Slot slot = new Slot();

    public static QuickSlot instance;

    /// <summary>
    /// Seconds since the last number key; compared with EndTime to fade or hide the slots.
    /// </summary>
    private float Timer;
    private float EndTime;

    public GameObject obj;

    bool Equip = false;

      [System.Serializable]
    public class ItemList
    {
        /// <summary>
        /// Entry 0 follows HandPlace while inventory slot 0 is enabled.
        /// </summary>
        public GameObject[] Itemlist = new GameObject[7];
    }

    [System.Serializable]
    public class ItemSound
    {
        [Header("사운드 클립")]
        [Tooltip("사운드 클립을 담을 배열 선언")]  public AudioSource sound;
        
        /// <summary>
        /// Clip 0 plays when the flashlight is toggled.
        /// </summary>
        public AudioClip[] soundlist = new AudioClip[5];
    }

    [System.Serializable]
    public class Slot
    {
        /// <summary>
        /// Key n highlights entry n - 1, so all seven entries must be set.
        /// </summary>
        public Image[] slot = new Image[7];
    }

    public void Awake()
    {
        itemsound.sound = GetComponent<AudioSource>();
        // The first instance wins; a later one only logs a message and keeps running.
        if (instance == null)
            instance = this;
        else
            Debug.Log("instance is not NULL");
    }

    private void Start()
    {
        isFlashLightOn = false;
        // Alpha 0 × 1 = 0, so the bar starts hidden.
        ImageAlphaControl(0, 1);
    }

    void QuickSlotColorChange()
    {
        // Only the first matching case runs: if isItem contains 0, slot 0 turns white and 1 is not
        // checked in that call.
        if (GameManager.instance.isItem.Contains(0))
        {
            slot.slot[0].color = Color.white;
        }
        else if (GameManager.instance.isItem.Contains(1))
        {
            slot.slot[1].color = Color.white;
        }
    }

    void Update()
    {
        Timer += Time.deltaTime;

        // 플래시라이트 코드
        {
             // When inventory slot 0 is enabled, its item follows the hand and F toggles the
             // light.
             if (Inventorys.instance.slotList.Slot[0].enabled)
            {
                Itemlist.Itemlist[0].transform.position = HandPlace.transform.position;
                if (Input.GetKeyDown(KeyCode.F))
                {
                    itemsound.sound.clip = itemsound.soundlist[0];
                    itemsound.sound.Play();
                    isFlashLightOn = !isFlashLightOn;
                }
            }
            

            if (isFlashLightOn)
            {
                GameManager.instance.FlashLightGage -= Time.smoothDeltaTime * FLGDecreaseSpeed;
                // Once the gauge runs out, it is clamped to 0 and the light turns off.
                if (GameManager.instance.FlashLightGage > 0)
                {
                    FlashLight.SetActive(true);
                }
                else
                {
                    GameManager.instance.FlashLightGage = 0;
                    isFlashLightOn = false;
                    FlashLight.SetActive(false);
                }
            }
            else
            {
                FlashLight.SetActive(false);
            }
        }
        
        // Keys 1 and 2 need their inventory slot enabled; key 2 picks its key object by
        // Inventorys.KeyNum.
        if (Input.GetKeyDown(KeyCode.Alpha1) && Inventorys.instance.slotList.Slot[0].enabled)
        {
            if (Inventorys.instance.slotList.Slot[0])
            {
                ItemInitPos();
                obj = GameManager.instance.itemlist.Item[0];
                Equip = true;
                StartCoroutine(SlotAction(slot.slot[0]));
            }

        }
        else if (Input.GetKeyDown(KeyCode.Alpha2) && Inventorys.instance.slotList.Slot[1].enabled)
        {
            if (Inventorys.instance.slotList.Slot[1])
            {
                ItemInitPos();
                obj = GameManager.instance.itemlist.Key[Inventorys.instance.KeyNum];
                Equip = true;
                StartCoroutine(SlotAction(slot.slot[1]));
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            // Pressing 5 with 5 in isItem sets Equipment to 5 and highlights slot 4; without it,
            // Equipment becomes 0.
            ItemInitPos();
            
            if (GameManager.instance.isItem.Contains(3))
            {
                GameManager.instance.Equipment = 3;
            }
            else
                GameManager.instance.Equipment = 0;

            StartCoroutine(SlotAction(slot.slot[2]));
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            ItemInitPos();
            
            if (GameManager.instance.isItem.Contains(4))
            {
                GameManager.instance.Equipment = 4;
            }
            else
                GameManager.instance.Equipment = 0;
            StartCoroutine(SlotAction(slot.slot[3]));
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            ItemInitPos();
            
            if (GameManager.instance.isItem.Contains(5))
            {
                GameManager.instance.Equipment = 5;
            }
            else
                GameManager.instance.Equipment = 0;
            StartCoroutine(SlotAction(slot.slot[4]));
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            ItemInitPos();
            
            if (GameManager.instance.isItem.Contains(6))
            {
                GameManager.instance.Equipment = 6;
            }
            else
                GameManager.instance.Equipment = 0;
            StartCoroutine(SlotAction(slot.slot[5]));
        }
        else if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            ItemInitPos();
            
            if (GameManager.instance.isItem.Contains(7))
            {
                GameManager.instance.Equipment = 7;
            }
            else
                GameManager.instance.Equipment = 0;
            StartCoroutine(SlotAction(slot.slot[6]));
        }

        // Any number key restarts the window, including 1 or 2 when their slot is disabled.
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Alpha4)
        || Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Alpha7)
        )
        {
            EndTime = 2f;
            Timer = 0;
            
        }
        // Ten frames of fading leave about 35% of the starting alpha; when Timer equals EndTime
        // nothing changes.
        if (Timer > EndTime)
        {
            ImageAlphaControl(0, 1);
        }
        else if (Timer < EndTime)
        {
            foreach (Image img in slot.slot)
            {
                Color ImgColor = img.color;
                img.color = new Color(ImgColor.r, ImgColor.g, ImgColor.b, ImgColor.a * 90 / 100);
            }
        }
    }

    private void FixedUpdate()
    {
        QuickSlotColorChange();
    }

    /// <summary>
    /// Runs up to its yield inside StartCoroutine, so the highlight is applied before the fade in
    /// the same Update. It sets every alpha to 255 × 0.5, resets all scales, then enlarges the
    /// chosen slot by 1.2 and sets its alpha to 255.
    /// </summary>
    IEnumerator SlotAction(Image obj)
    {
        ImageAlphaControl(255,0.5f);
        foreach(Image img in slot.slot) {
            img.transform.localScale = new Vector3(1f,1f,1f);
        }
        obj.transform.localScale = new Vector3(1.2f,1.2f,1f);

        Color temp = obj.color;
        obj.color = new Color(temp.r,temp.g,temp.b,255);

        yield return null;
    }

    void ImageEnabler(bool b)
    {
        foreach (Image img in slot.slot)
        {
            img.enabled = b;
        }
    }

    /// <summary>
    /// Sets each slot's alpha to b × Percent and keeps its RGB.
    /// </summary>
    void ImageAlphaControl(byte b, float Percent)
    {
        foreach (Image img in slot.slot)
        {
            Color temp = img.color;
            img.color = new Color(temp.r, temp.g, temp.b, b*Percent);
        }
    }

    private void ItemInitPos()
    {
    }
}
