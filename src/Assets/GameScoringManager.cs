/*
 * Turns the player's speed into the run's distance, cash and score readouts, and keeps the music
 * and sound icons in line with PlayerPrefs. Each Update re-reads the player Rigidbody and
 * integrates its speed into distance. It then adds the static counters from OverTakeDetect and
 * StayCarOpisate into TotalCash and an in-game score. It also freezes or frees the player body
 * from TrafficAI.PlayerKnimtec, and publishes CarSpeed statically for the other scripts' speed
 * thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScoringManager : MonoBehaviour
{

    private AndroidJavaObject jc;


    private Vector3 ScreenPostion;
    public GameObject BikePlayer;
    public GameObject OppiseteImage;
    public Text DistanceValue, AboveKM_One, Above_Hunderd;
    public Text CarOverTakeValue;

    public Text BikeKMHSpeed;

    //cash Value
    public Text DistanceCashValue;
    public Text OverTakesCash;
    public Text PlusHunderdCash;
    public Text TotalCashValueText;
    public Text OppisteTimeCount;

    public Text OppisteTimePoints;
    public Text OppisteCash;

    public Text InGamePlyDistnce, InGamePlyScore;
    GameObject Player;
    public static float CarSpeed, CarDistance;
    /// <summary>
    /// TotalDistance accumulates speed times hours; DistanceAbovePerKm is the next whole-distance
    /// mark that refreshes AboveKM_One.
    /// </summary>
    private float CurrentCarPostion, timeInHours, TotalDistance, DistanceAbovePerKm, DistanceAbove_Hundred, AboveHunderedAmount;
    private int EarnDistanceValue;
    /// <summary>
    /// Seconds spent at a CarSpeed of 50 or more, later truncated into the in-game score.
    /// </summary>
    public float CarSpeedFiftyPlusPoints;

    private float distanceCash;
    public static int TotalCash;
    AudioSource GameSound;
    public GameObject Musicoff, Musicon;
    public GameObject Soundoff, Soundon;


    //Over Take Text
    public Text OverTakeValue;


    public float GetCurrentTime;


    Camera cam;
    int Daye;


    private Rigidbody rigid;
    float posx, posy;
    int getBikeSpeed;






    // Use this for initialization
    void Awake()
    {
        // Hides the opposite-lane badge before the first frame, so it only appears once
        // StayCarOpisate reports a stay.
        OppiseteImage.SetActive(false);
        OppisteTimeCount.enabled = false;

    }


    void Start()
    {
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

        OppisteTimeCount.enabled = false;
        EarnDistanceValue = 1;

        DistanceAbovePerKm = 1.0f;


        BikePlayer = GameObject.FindWithTag("Player");
        Player = BikePlayer;
        rigid = BikePlayer.GetComponent<Rigidbody>();
        CarSpeed = rigid.velocity.magnitude * 3;
        // Clearing the shared flag first matters because Update re-applies it to the body every
        // frame.
        TrafficAI.PlayerKnimtec = false;
        rigid.isKinematic = false;

        CurrentCarPostion = BikePlayer.transform.position.z;

        GameSound = GetComponent<AudioSource>();

        //Music and Sound On/OFF Icons function
        if (PlayerPrefs.GetInt("music") == 1)
        {
            // A stored 1 shows the off-icon and 0 the on-icon; a missing key reads as 0, and any
            // other value leaves the icons as the scene set them.
            Musicoff.SetActive(true);
            Musicon.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("music") == 0)
        {
            Musicoff.SetActive(false);
            Musicon.SetActive(true);
        }
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            Soundoff.SetActive(true);
            Soundon.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            Soundoff.SetActive(false);
            Soundon.SetActive(true);
        }



    }

    // Update is called once per frame
    void Update()
    {

        // TrafficAI only has to flip PlayerKnimtec to stop or release the bike.
        if (TrafficAI.PlayerKnimtec)
        {
            rigid.isKinematic = true;

        }
        if (!TrafficAI.PlayerKnimtec)
        {
            rigid.isKinematic = false;
        }



        // The player is looked up again each frame; body speed times 3 becomes CarSpeed, e.g. 40
        // units per second gives 120.
        BikePlayer = GameObject.FindWithTag("Player");
        Player = BikePlayer;
        rigid = BikePlayer.GetComponent<Rigidbody>();
        CarSpeed = rigid.velocity.magnitude * 3;
        if (PlayerPrefs.GetString("GameWayMode") == "TwoWay")
        {
            if (StayCarOpisate.OpsiteText)
            {

                OppisteTimeCount.enabled = true;
                OppiseteImage.SetActive(true);
                // Whole part, a dot, then the tenths counter, e.g. 2 and 3 give "2.3".
                OppisteTimeCount.text = StayCarOpisate.OpsiteTimeCountInt.ToString() + "." + StayCarOpisate.OpsiteTimeCount.ToString();

            }
        }
        // Showing needs TwoWay but hiding runs in every mode.
        if (!StayCarOpisate.OpsiteText)
        {
            OppisteTimeCount.enabled = false;
            OppiseteImage.SetActive(false);

        }

        OppisteTimePoints.text = "OPPOSITE DIRECTION : " + StayCarOpisate.LastTimeStay.ToString();
        OppisteCash.text = StayCarOpisate.OppsiteCash.ToString("0.00");



        CarDistance = CarSpeed;

        // Frame time in hours makes CarSpeed a per-hour rate: at 120 and 0.02 seconds, 120 × 0.02
        // / 3600 ≈ 0.00067 is added.
        timeInHours = Time.smoothDeltaTime / 60 / 60;

        TotalDistance += CarSpeed * timeInHours;
        DistanceValue.text = "DISTANCE : " + TotalDistance.ToString("0.00");
        InGamePlyDistnce.text = TotalDistance.ToString("0.00");

        Debug.Log((TotalDistance));


        //Distance Above Speed 100

        if (CarSpeed >= 100)
        {
            // Adds at a fixed 100 per hour whenever CarSpeed is at least 100, however far above;
            // at 0.02 seconds that is about 0.00056.
            DistanceAbove_Hundred += 100 * (Time.smoothDeltaTime / 60) / 60;
            Above_Hunderd.text = "+100KMH   : " + DistanceAbove_Hundred.ToString("0.00");
        }
        PlusHunderdCash.text = DistanceAbove_Hundred.ToString("0.00");
        //Distance Above PerKm Calculation

        if (TotalDistance >= DistanceAbovePerKm)
        {
            DistanceAbovePerKm += 1;
            EarnDistanceValue = (int)TotalDistance * 50;
            AboveKM_One.text = EarnDistanceValue.ToString();
        }


        // 50 per unit of distance, e.g. 2.3 gives 115.
        distanceCash = 50 * TotalDistance;
        DistanceCashValue.text = distanceCash.ToString("0");





        if (CarSpeed >= 50)
        {
            CarSpeedFiftyPlusPoints += Time.deltaTime;

        }
        OppisteCash.text = StayCarOpisate.OppsiteCash.ToString("0.00");
        // Each part is truncated before summing, so opposite-lane cash, growing 0.01 per tick,
        // counts only once it reaches 1.
        if (PlayerPrefs.GetString("GameWayMode") == "TwoWay")
        {
            TotalCash = (int)DistanceAbove_Hundred + (int)distanceCash + OverTakeDetect.OverTakeValue + (int)StayCarOpisate.OppsiteCash;
        }
        if (PlayerPrefs.GetString("GameWayMode") != "TwoWay")
        {
            TotalCash = (int)DistanceAbove_Hundred + (int)distanceCash + OverTakeDetect.OverTakeValue;

        }
        TotalCashValueText.text = TotalCash.ToString();


        // Whole seconds at 50 or more plus 50 points per overtake.
        int TotalValue = (int)CarSpeedFiftyPlusPoints + OverTakeDetect.OverTakeValuePoints;

        InGamePlyScore.text = (TotalValue).ToString();
        CarOverTakeValue.text = "OVERTAKES : " + OverTakeDetect.TotalOverTake.ToString();
        OverTakesCash.text = OverTakeDetect.OverTakeValue.ToString();

        // A stored 0 enables the AudioSource and 1 disables it; other values leave it unchanged.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            GameSound.enabled = true;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            GameSound.enabled = false;
        }

        getBikeSpeed = (int)CarSpeed;
        BikeKMHSpeed.text = (getBikeSpeed).ToString();

        // A missing key reads as 0, muting this source.
        GameSound.volume = PlayerPrefs.GetFloat("GamePlaySounds");

    }

    public void Music_off()
    {
        PlayerPrefs.SetInt("music", 0);
        Musicon.SetActive(true);
        Musicoff.SetActive(false);
    }

    public void Music_On()
    {
        PlayerPrefs.SetInt("music", 1);
        Musicon.SetActive(false);
        Musicoff.SetActive(true);

    }

    /// <summary>
    /// Stores 1, which Update reads as disabling the game AudioSource.
    /// </summary>
    public void Sound_On()
    {
        PlayerPrefs.SetInt("sound", 1);
        Soundon.SetActive(false);
        Soundoff.SetActive(true);

    }

    public void Sound_Off()
    {
        PlayerPrefs.SetInt("sound", 0);
        Soundon.SetActive(true);
        Soundoff.SetActive(false);

    }











}
