using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static fields are shared by every instance and can be read without a component reference.
/// </summary>
public class GameManager : MonoBehaviour
{


    public static int Points;
    public static bool playerReady;
    public static int chiliCount;
    public static bool ended;
    bool helperbool;

    /// <summary>
    /// Null until something assigns it.
    /// </summary>
    public static string playername;
    public static float currentPoints;
    float distancePoints;
    float distanceHelper;
    public static float berryPoints;
    
    public static int berriesCollected;
    public static int meteresTravelled;

    public static bool boostReady = false;

    // Use this for initialization
    void Start()
    {
        ended = false;//a new level starts with the game running
    }

    // Update is called once per frame
    void Update()
    {

    }
}
