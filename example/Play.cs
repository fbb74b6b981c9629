// The start: plays the host's part for the game's scripts. It lays out the game scene, plays its frames
// through the Unity stand-in and takes the rider's input as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

class Play
{
    // The traffic prefabs' tags and speeds in m/s.
    static readonly string[] Vichele = { "Car", "Taxi", "Van", "Jeep", "Pickup", "Bus", "Truck", "Police", "Sports" };
    /// <summary>
    /// Same order as Vichele, nine entries each, so the speed at index i goes with the tag at index
    /// i.
    /// </summary>
    static readonly int[] VicheleSpeed = { 22, 22, 21, 23, 21, 20, 20, 26, 30 };
    /// <summary>
    /// The only names a press command calls, each as a public parameterless method of
    /// GameScoringManager.
    /// </summary>
    static readonly string[] Buttons = { "Music_off", "Music_On", "Sound_On", "Sound_Off" };

    static GameObject bike;
    static AudioSource gameSound;
    static readonly List<Text> texts = new List<Text>();
    /// <summary>
    /// Show names the active icons in this list's order, e.g. "shown: Musicon Soundon
    /// OppiseteImage".
    /// </summary>
    static readonly List<GameObject> icons = new List<GameObject>();
    /// <summary>
    /// Destroyed cars stay in this list, and Show skips them because they compare equal to null.
    /// </summary>
    static readonly List<GameObject> traffic = new List<GameObject>();

    static void Main()
    {
        // Registered before any car is made, since NameToLayer gives -1 for a name it lacks.
        LayerMask.Layers["Traffic"] = 8;
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

        bike = new GameObject("Bike") { tag = "Player" };
        Rigidbody bikeBody = bike.AddComponent<Rigidbody>();
        bike.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
        // A trigger 8 m wide and 20 m long: against a car's 2 by 4 box it overlaps while the
        // centres are under 5 m apart across and under 12 m apart along, so a car at x = 3 counts.
        BoxCollider lanes = bike.AddComponent<BoxCollider>();
        lanes.isTrigger = true;
        lanes.size = new Vector3(8, 1, 20);
        OverTakeDetect overTake = bike.AddComponent<OverTakeDetect>();

        GameObject road = new GameObject("Opposite trigger");
        road.transform.position = new Vector3(0, 0, 20);
        BoxCollider across = road.AddComponent<BoxCollider>();
        across.isTrigger = true;
        // Starts disabled, so overlap checks leave it out until something enables it.
        across.enabled = false;
        across.size = new Vector3(30, 1, 1);
        road.AddComponent<StayCarOpisate>();

        GameObject manager = new GameObject("GameScoringManager");
        gameSound = manager.AddComponent<AudioSource>();
        GameScoringManager scoring = manager.AddComponent<GameScoringManager>();
        SetTexts(scoring);
        SetTexts(overTake);
        scoring.Musicoff = Icon("Musicoff");
        scoring.Musicon = Icon("Musicon");
        scoring.Soundoff = Icon("Soundoff");
        scoring.Soundon = Icon("Soundon");
        scoring.OppiseteImage = Icon("OppiseteImage");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so a blank line gives no words, FirstOrDefault yields
            // null, and the line is ignored.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (word.FirstOrDefault())
            {
                case null:
                    break;
                case "mode":
                    PlayerPrefs.SetString("GameWayMode", word[1]);
                    break;
                case "volume":
                    PlayerPrefs.SetFloat("GamePlaySounds", float.Parse(word[1]));
                    break;
                case "speed":
                    // The argument divided by 3 becomes the forward velocity: speed 120 moves the
                    // bike 40 m a second.
                    bikeBody.velocity = Vector3.forward * (float.Parse(word[1]) / 3);
                    break;
                case "steer":
                    bike.transform.position = new Vector3(float.Parse(word[1]), 0, bike.transform.position.z);
                    break;
                case "car":
                    AddCar(word);
                    break;
                // The last word names the button; a name outside Buttons falls through to the
                // unknown-command answer.
                case "press" when Buttons.Contains(word.Last()):
                    typeof(GameScoringManager).GetMethod(word.Last()).Invoke(scoring, null);
                    Show();
                    break;
                case "run":
                    // Runs the given seconds as 0.02 s frames, rounded to a whole count: run 45
                    // plays 2250 frames and run 1.9 plays 95.
                    for (int step = (int)Math.Round(float.Parse(word[1]) / 0.02f); step > 0; step--)
                    {
                        PlayerLoop.Step(0.02f);
                    }
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    // A Text for each of the script's Text fields, as the scene sets them.
    static void SetTexts(MonoBehaviour script)
    {
        // Takes public fields typed exactly Text and names each new object after its field, so
        // Show prints lines like "BikeKMHSpeed: 120".
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(Text)))
        {
            Text text = new GameObject(field.Name).AddComponent<Text>();
            texts.Add(text);
            field.SetValue(script, text);
        }
    }

    static GameObject Icon(string name)
    {
        GameObject icon = new GameObject(name);
        icons.Add(icon);
        return icon;
    }

    // car TAG X Z [oncoming]: a traffic vehicle Z m ahead of the bike, as the traffic prefabs lay it out.
    static void AddCar(string[] word)
    {
        GameObject car = new GameObject(word[1]) { tag = word[1], layer = LayerMask.NameToLayer("Traffic") };
        // Z is counted from the bike's current z: with the bike at 40, "car Car 3 20" lands at (3,
        // 0, 60).
        car.transform.position = new Vector3(float.Parse(word[2]), 0, bike.transform.position.z + float.Parse(word[3]));
        // "oncoming" may be any word of the command; it turns the car 180° about y, so a forward
        // Translate moves it toward -z.
        car.transform.eulerAngles = new Vector3(0, word.Contains("oncoming") ? 180 : 0, 0);
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        TrafficAI ai = car.AddComponent<TrafficAI>();
        ai.Vichele = Vichele;
        ai.VicheleSpeed = VicheleSpeed;
        ai.RayPostion = car.transform;
        ai.VichleAsset = new[] { new GameObject(word[1] + " body") };
        traffic.Add(car);
    }

    static void Show()
    {
        // Only enabled Texts print, so disabling a Text drops its line.
        foreach (Text text in texts.Where(t => t.enabled))
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        // Each active icon's name follows a space; with none active, the line is just "shown:".
        Console.WriteLine("shown:" + string.Concat(icons.Where(i => i.activeSelf).Select(i => " " + i.name)));
        Console.WriteLine("sound: " + gameSound.enabled + " " + gameSound.volume);
        Console.WriteLine("GameOver: " + TrafficAI.GameOver);
        foreach (GameObject car in traffic.Where(c => c != null))
        {
            Console.WriteLine(car.tag + " " + car.transform.position);
        }
    }
}
