/*
 * Drives one traffic vehicle. Its tag picks a speed from paired inspector arrays, a repeating
 * forward raycast switches between that speed and a crawl, and FixedUpdate moves it. A player hit
 * can freeze it, set PlayerKnimtec, end the run through GameOver, and remove it after a short
 * blink.
 */
using UnityEngine;
using System.Collections;

public class TrafficAI : MonoBehaviour
{
    public string[] Vichele;
    public int SpeedValue;
    public int[] VicheleSpeed;

    float GetYrotation;
    enum VicheleRect { FrontVichel, NotFrontVichle }
    VicheleRect vichlePerform;

    Rigidbody rigid;
    public bool FastSpeed, SlowSpeed;
    float RayRange = 15;

    public Transform RayPostion;
    GameObject Player;
    public float BikeSpeed;
    BoxCollider collider;

    public GameObject explosionPrefab;
    public static bool GameOver;

    public GameObject[] VichleAsset;

    public static bool PlayerKnimtec;

    GameObject BlastEffect;




    // Use this for initialization
    void Start()
    {
        GameOver = false;
        collider = GetComponent<BoxCollider>();
        Player = GameObject.FindWithTag("Player");
        rigid = GetComponent<Rigidbody>();


        // Vichele and VicheleSpeed need at least nine entries each.
        for (int x = 0; x < 9; x++)
        {

            if (Vichele[x] == gameObject.tag)
            {


                SpeedValue = VicheleSpeed[x];
                FastSpeed = true;
                StartCoroutine(StartVichele());
            }
        }




    }

    IEnumerator StartVichele()
    {
        yield return new WaitForSeconds(0.007f);

        // The ray follows world +z for 15 units whatever the car's facing, while Translate moves
        // along local forward; any collider hit selects the slow speed.
        Ray rayForword = new Ray(RayPostion.transform.position, Vector3.forward);

        Debug.DrawRay(RayPostion.transform.position, Vector3.forward * RayRange);

        RaycastHit hit;

        Physics.Raycast(rayForword, out hit, RayRange);
        {

            if (hit.collider != null)
            {
                SlowSpeed = true;
                FastSpeed = false;
            }
            else
            {

                FastSpeed = true;
                SlowSpeed = false;


            }


        }
        StartCoroutine(StartVichele());

    }


    void FixedUpdate()
    {

        BikeSpeed = GameScoringManager.CarSpeed;

        if (FastSpeed)
        {

            transform.Translate(Vector3.forward * SpeedValue * Time.deltaTime);


        }
        else if (SlowSpeed)
        {
            // Blocked cars crawl at 19 units per second; with neither flag set the car stands
            // still.
            transform.Translate(Vector3.forward * 19 * Time.deltaTime);

        }
        GetYrotation = transform.eulerAngles.y;

    }





    void OnCollisionEnter(Collision col)
    {

        for (int x = 0; x < 9; x++)
        {
            if (col.gameObject.tag == Vichele[x])
            {

                Destroy(gameObject);


            }
        }


        // BikeSpeed is the CarSpeed seen at the last physics step; above 80 the run ends except in
        // TimeTrial and DailyBonus.
        if (BikeSpeed > 80 && col.gameObject.tag == "Player")
        {



            SlowSpeed = false;
            FastSpeed = false;
            rigid.isKinematic = true;
            PlayerKnimtec = true;

            // Frees the player after 0.5 seconds, though DragDestroy clears the flag after 0.3.
            StartCoroutine(PlayerPhysicActive());



            StartCoroutine(DragDestroy());


            if (PlayerPrefs.GetString("GameWayMode") != "TimeTrial" && PlayerPrefs.GetString("GameWayMode") != "DailyBonus")
            {
                GameOver = true;


            }

        }



        // In TwoWay, player contact with a car yawed past 140 degrees freezes it and ends the run
        // at any speed.
        if (GetYrotation > 140 && PlayerPrefs.GetString("GameWayMode") == "TwoWay" && col.gameObject.tag == "Player")
        {


            SlowSpeed = false;
            FastSpeed = false;
            rigid.isKinematic = true;
            PlayerKnimtec = true;
            if (PlayerPrefs.GetString("GameWayMode") != "TimeTrial")
            {
                GameOver = true;


            }







        }



    }


    IEnumerator PlayerPhysicActive()
    {


        yield return new WaitForSeconds(0.5f);
        PlayerKnimtec = false;
    }

    /// <summary>
    /// A trigger collider lets the player pass through; the parts vanish for 0.1 seconds and the
    /// vehicle is destroyed 1 second after the start.
    /// </summary>
    IEnumerator DragDestroy()
    {
        collider.isTrigger = true;
        FastSpeed = false;
        SlowSpeed = false;

        foreach (GameObject VA in VichleAsset)
        { VA.SetActive(false); }


        yield return new WaitForSeconds(0.1f);

        foreach (GameObject VA in VichleAsset)
        { VA.SetActive(true); }


        rigid.isKinematic = true;



        yield return new WaitForSeconds(0.2f);

        PlayerKnimtec = false;
        rigid.isKinematic = true;

        yield return new WaitForSeconds(0.7f);



        Destroy(this.gameObject);


    }




}
