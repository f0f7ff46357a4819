/*
 * Waits 30 seconds after start, then has the MissionControl on the same object show the prison
 * mission title once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrisonCall : MonoBehaviour
{
    void Start() {
        StartCoroutine(prisoncall());
    }

    IEnumerator prisoncall() {
        yield return new WaitForSeconds(30f);
        MissionControl mc = GetComponent<MissionControl>();
        mc.MissionScripts.MissionText("6.Damp Subterranean Prison", false, mc.TextKeyValue, 2.3f, 1.7f);
        yield return null;
    }
}
