/*
 * Freezes the player and limits the main camera to the Zombie layer on start; Attack shows full
 * blood, the dead panel and, only on the object named DEMOALEX, the demo panel.
 */
using UnityEngine;

public class AIAttack : MonoBehaviour
{
    public GameObject MainCam;

    public GameObject DEMOPANEL;

    public GameObject ShowLight;

    public PlayerController pc;
    public MouseLook ml;

    public HFPS_GameManager hfpsGm;

    private void Start()
    {
        if(ShowLight != null)
        {
            ShowLight.SetActive(true);
        }

        pc.enabled = false;
        ml.sensitivityX = 0;
        ml.sensitivityY = 0;

        // Replaces the whole mask, so only objects on the Zombie layer are drawn.
        Camera.main.cullingMask = LayerMask.GetMask("Zombie");
    }

    public void Attack()
    {
        Camera.main.gameObject.GetComponent<CameraBloodEffect>().bloodAmount = 1;

        hfpsGm.ShowDeadPanel();

        if(transform.gameObject.name == "DEMOALEX")
        {
            DEMOPANEL.SetActive(true);
        }
    }
}
