/*
 * Measures time spent in the opposite lane in TwoWay mode. When the fast player enters this
 * trigger, a coroutine ticks every 0.1 seconds and counts while the player stays at a smaller x
 * than on entry. Counts and cash are static so GameScoringManager can show and total them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StayCarOpisate : MonoBehaviour
{

    public static int CreditAdd;
    BoxCollider collider;
    Transform Car;
    public static bool AddValueCheck;
    float GetXpostion;
    public static bool OpsiteText;
    public static float OpsiteTimeCount;
    public static float LastTimeStay;

    public static float OppsiteCash;
    public static int OpsiteTimeCountInt;

    void Start()
    {
        OpsiteText = false;
        collider = GetComponent<BoxCollider>();
        AddValueCheck = false;
        OpsiteTimeCount = 0;
        LastTimeStay = 0;
        OppsiteCash = 0;
        OpsiteTimeCountInt = 0;
        Car = GameObject.FindWithTag("Player").transform;

        if (PlayerPrefs.GetString("GameWayMode") == "TwoWay")
        {
            collider.enabled = true;


        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // AddValueCheck is static and nothing here resets it, so only the first qualifying entry
        // across all instances starts the loop.
        if (other.gameObject.tag == "Player" && GameScoringManager.CarSpeed > 70 && AddValueCheck == false)
        {
            GetXpostion = Car.position.x;
            AddValueCheck = true;
            StartCoroutine(AddValue());

        }

    }

    /// <summary>
    /// Ten 0.1-second ticks roll into OpsiteTimeCountInt as whole seconds; each tick adds 0.01
    /// cash, so 10 seconds earn 1.0.
    /// </summary>
    IEnumerator AddValue()
    {
        yield return new WaitForSeconds(0.1f);
        if (GetXpostion > Car.position.x)
        {
            OpsiteText = true;

            OpsiteTimeCount += 1;
            OppsiteCash += 0.01f;

            if (OpsiteTimeCount > 9)
            {
                OpsiteTimeCount = 0;
                OpsiteTimeCountInt += 1;
            }

        }
        else
        {
            // Leaving banks only whole seconds, e.g. 3 seconds and 4 tenths add 3.
            LastTimeStay += OpsiteTimeCountInt;
            OpsiteText = false;
            OpsiteTimeCount = 0;
            OpsiteTimeCountInt = 0;

        }
        StartCoroutine(AddValue());
    }


}
