/*
 * Slides a UI element to the right through three carousel places when the mouse wheel scrolls up.
 * Start maps the element's x to place 1, 2 or 3. Moving translates it each frame until it crosses
 * that place's threshold. From place 3 it wraps back to a fixed start position. Place 2 uses a
 * larger scale than the other two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemUIMove : MonoBehaviour
{
    private RectTransform ForCheckPosition;
    /// <summary>
    /// Current carousel place, 1 to 3.
    /// </summary>
    private int place;
    private bool MoveState1 = false;
    private bool MoveState2 = false;
    private bool MoveState3 = false;
    private bool MoveState0 = false;
    private bool checkposition = false;
    private bool isRunning = true;
    void Start()
    {        
        ForCheckPosition = GetComponent<RectTransform>();
        // An x above 1650 and below 1805 counts as position 2, so every element has a place.
        if(gameObject.transform.position.x <= 1650)
        {
            place = 1;
        }else if(gameObject.transform.position.x < 1805)
        {
            place = 2;
        }else if(gameObject.transform.position.x >= 1805)
        {
            place = 3;
        }
        StartCoroutine(Starting());
    }
    void Update()
    {
        
    }

    IEnumerator Starting()
    {
        while(isRunning)
        {
            // A scroll is taken only when no move is running, and the yield on Moving waits until
            // that move ends.
            if(!MoveState1 && !MoveState2 && !MoveState3)
            {
                if(Input.GetAxis("Mouse ScrollWheel") > 0)
                {
                    MoveState1 = place == 1;
                    MoveState2 = place == 2;
                    MoveState3 = place == 3;
                    MoveState0 = true;
                    // Only the current position's flag is set, so the move stops once the next
                    // position boundary has been crossed.
                    yield return StartCoroutine(Moving());
                }
            }
            yield return null;
        }
    }

    IEnumerator Moving()
    {    
        while(MoveState0)
        {
            // Moves 5 units along local x each frame; if that matches world x, going from 1650 to
            // the 1729 threshold takes 16 frames.
            transform.Translate(5.0f, 0, 0);
            if(place == 1)
            {
                    if(gameObject.transform.position.x >= 1729)
                    {
                        place = 2;
                        MoveState1 = false;
                    }
            }
            if(place == 2)
            {
                    if(gameObject.transform.position.x >= 1810)
                    {
                        place = 3;
                        MoveState2 = false;
                    }
            }
            if(place == 3)
            {
                    if(gameObject.transform.position.x >= 1860)
                    { 
                        place = 1;
                        // Past 1860 it jumps back to x 1610.3 as place 1, and checkposition keeps
                        // it moving until x 1646.3 before MoveState3 clears.
                        gameObject.transform.position = new Vector3(1610.3f, 83.5f, 178);
                        checkposition = true;        
                    }                        
            }
            // The loop ends only once the flag for the starting place has been cleared by crossing
            // its threshold.
            if(!MoveState1 && !MoveState2 && !MoveState3)
            {
                MoveState0 = false;
            }

            if(place == 1 && checkposition)
            {
                if(gameObject.transform.position.x >= 1646.3f)
                {
                    MoveState3 = false;
                    checkposition = false;
                }
            }
            

            if(place == 2)
            {
                // Place 2 is shown at about 0.8 scale and the other places at 0.5.
                gameObject.transform.localScale = new Vector3(0.8009622f, 0.8009623f, 1.601925f);
            }else
            {
                gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
            }
            
            yield return new WaitForEndOfFrame();
        }    
        yield return null;
    }
}
