/*
 * Counts overtakes of Traffic-layer cars. OnTriggerStay records a car while the player is fast,
 * OnTriggerExit clears it once the car is behind, and the next Update pays out. Results go into
 * static counters that GameScoringManager reads and Start resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class OverTakeDetect : MonoBehaviour
{
    public static int OverTakeValue, OverTakeValuePoints;
    public GameObject OverTakeTraffic;

    public GameObject CheckObj;
    public bool CheckCarObject;
    public static int TotalOverTake;

    public Text OverTakerValuText;
    private Transform TextPostion;
    private Vector3 CurrentPosY;
    private Vector3 postinAd;

    void Start()
    {
        OverTakeValuePoints = 0;
        OverTakerValuText.enabled = false;

        OverTakeValue = 0;
        CheckCarObject = false;
        TotalOverTake = 0;
        TextPostion = OverTakerValuText.transform;
        CurrentPosY = OverTakerValuText.transform.position;


    }

    // Update is called once per frame
    void Update()
    {
        // CheckObj still holds the last recorded car after the clear, so it differs from null and
        // the award passes.
        if (CheckCarObject == true && OverTakeTraffic == null && GameScoringManager.CarSpeed >= 10)
        {

            if (CheckObj != OverTakeTraffic)
            {
                OverTakerValuText.enabled = true;
                StartCoroutine(TextHideOverTake());

                OverTakeValuePoints += 50;
                OverTakeValue += 5;

                TotalOverTake += 1;
                // Clearing the flag pays each recorded car once: 50 points, 5 cash, one overtake.
                CheckCarObject = false;

                Debug.Log("dfhlkjdff");
            }

        }


    }


    IEnumerator TextHideOverTake()
    {
        yield return new WaitForSeconds(0.4f);
        OverTakerValuText.enabled = false;
    }


    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.layer == LayerMask.NameToLayer("Traffic"))
        {

            if (GameScoringManager.CarSpeed >= 70)
            {

                OverTakeTraffic = other.gameObject;




                CheckCarObject = true;


            }
            // Runs below 70 too, copying whatever OverTakeTraffic holds, possibly null.
            CheckObj = OverTakeTraffic;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Traffic"))
        {
            // Only a car less than 10 units ahead on z counts as passed, e.g. trigger at z 100: a
            // car at 108 clears, one at 112 does not.
            if (other.gameObject.transform.position.z < transform.position.z + 10)
            {
                OverTakeTraffic = null;
            }
        }
    }
}
