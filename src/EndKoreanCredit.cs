/*
 * Plays a timed Korean credit sequence. Each entry swaps the text and restarts the FadeManager on
 * this object after a fixed wait. The coroutine starts in Start, and the CustomTag value picks the
 * branch: the heading list for "Title" or the entry list otherwise. SetTxt sets the three fade
 * times and the text, then raises isStart on the shared FadeManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class EndKoreanCredit : MonoBehaviour
{

    FadeManager fm;
    public float waitTime;

    public TextMeshProUGUI tmpugui;

    // Start is called before the first frame update
    void Start()
    {
        fm = GetComponent<FadeManager>();

        StartCoroutine(endCredit());
    }

    IEnumerator endCredit()
    {

        if(GetComponent<CustomTag>().Tag == "Title")
        {

            fm.isStart = true;

            // The first wait covers the fade started just above, plus 1.5 s.
            yield return new WaitForSeconds(waitTime + 1.5f);

            SetTxt("게임 기획", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("프로그래머", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("그래픽 디자인", 0.5f, 0.5f, 3f);


            yield return new WaitForSeconds(waitTime);

            SetTxt("제작 지원", 0.5f, 0.5f, 5f);

            yield return new WaitForSeconds(waitTime + 2f);


            SetTxt("감사한 분", 0.5f, 0.5f, 5f);

            yield return new WaitForSeconds(waitTime + 2f);

            SetTxt("QA", 0.5f, 0.5f, 5f);

            yield return new WaitForSeconds(waitTime + 2f);

            SetTxt("후원자", 0.5f, 0.5f, 10f);

            yield return new WaitForSeconds(waitTime + 7f);

            

        }
        else
        {
            fm.isStart = true;

            yield return new WaitForSeconds(waitTime + 1.5f);

            SetTxt("한도윤", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("윤태호", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("서은비", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("백준우", 0.5f, 0.5f, 1.5f);

            // These entries hold for 1.5 s instead of 3 s, and each wait is shortened by the same
            // 1.5 s; with waitTime 5 they change every 3.5 s instead of every 5 s.
            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("오하늘", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("남가은", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("권태준", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("한가온 서나래 윤다솜 오라온 백마루\n남바다 권사랑 신아라 유자람 홍차미\n전하람 고한별 안누리 송보람 변솔비", 0.5f, 0.5f, 5f);

            yield return new WaitForSeconds(waitTime + 2f);

            SetTxt("별빛하나     구름다리     한여름     바람개비     오하늘     NOVA\n푸른숲     달빛토끼     은하수     작은새     솜사탕     ECHO\n들꽃향기     새벽길     모래알     파도소리     노을빛     PIXEL", 0.5f, 0.5f, 10f);

            yield return new WaitForSeconds(waitTime + 7f);

        }

        yield return null;
    }

    /// <summary>
    /// Every entry goes through here, so all fades use the durations passed in the latest call.
    /// </summary>
    void SetTxt(string txt, float fadeoutT, float fadeinT, float fadestopT)
    {
        fm.FadeOutTime = fadeoutT;
        fm.FadeInTime = fadeinT;
        fm.FadeStopTime = fadestopT;

        GetComponent<TextMeshProUGUI>().text = txt;
        fm.isStart = true;

    }

}
