using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens on request, then closes once the player has left the doorway trigger.
/// </summary>
public class AutoDoor : MonoBehaviour
{
    public bool isOpen;
    private Animation DoorAnim;
    private List<AnimationClip> DoorAnimClip = new List<AnimationClip>();
    private bool isClosed;
    private float t;
    public CardKey CardKeySystemIn;//카드키 시스템 (문 입장시의 카드키)
    public CardKey CardKeySystemOut;//카드키 시스템 (문 퇴장시의 카드키)

    // Start is called before the first frame update
    void Start()
    {
        //애니메이션 클립 얻기
        foreach (AnimationState animChild in GetComponent<Animation>()) {
            DoorAnimClip.Add(animChild.clip);
        }
        DoorAnim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        // isClosed stays true while the player is in the doorway, so closing waits until they
        // leave; closing also lets both card readers run again.
        if (isOpen == true && isClosed == false)
        {
            DoorAnim.clip = DoorAnimClip[1];
            DoorAnim.Play();
            isOpen = false;
            CardKeySystemIn.isCoroutine = false;
            CardKeySystemOut.isCoroutine = false;
        }
    }

    public void AutoDoorOpen()
    {
        isOpen = true;//문 열음
        DoorAnim.clip = DoorAnimClip[0];
        DoorAnim.Play();
        Debug.Log("문을 연다.");
    }
    //플레이어와 충돌시 문 열기, 나가면 닫기
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isClosed = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isClosed = false;
        }
    }
}
