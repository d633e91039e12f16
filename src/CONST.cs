/*
 * Holds game-wide settings as public static fields: flags, location and level counts, camera
 * limits, tutorial timings, beam and bomb physics, a table of environment strings, scoring points
 * and help timings. Every field except the private countdown and crash flag is public and mutable,
 * so any code can change a value for the whole program at runtime. The two methods form a
 * countdown that does nothing while CRASH_PROJECT stays false. CrashGameUpdate takes an elapsed
 * time on each call and calls CrashGame once its 180-unit budget has run out.
 */
using UnityEngine;

[System.Serializable]
public class CONST
{
    /// <summary>
    /// All three switches are off by default, and CRASH_PROJECT gates both methods at the end of
    /// the class.
    /// </summary>
    [System.NonSerialized]
    static public bool CRASH_PROJECT = false;
    [System.NonSerialized]
    static public bool UNLOCK_ALL_LEVELS = false;
    [System.NonSerialized]
    static public bool IS_DEMO = false;

    /// <summary>
    /// LOCATION_COUNT times LEVEL_COUNT gives 60, the number of entries in environmentID.
    /// </summary>
    [System.NonSerialized]
    public static int LOCATION_COUNT = 3;
    [System.NonSerialized]
    public static int LEVEL_COUNT = 20;


    [System.NonSerialized]
    public static float TUTRIAL_FADE_TIME = 0.5f;
    [System.NonSerialized]
    public static float TUTRIAL_MOVE_TIME = 1.0f;
    [System.NonSerialized]
    public static float TUTRIAL_WAVE_TIME = 1.0f;

    [System.NonSerialized]
    public static float CAMERA_MIN_HEIGHT = 0.3f;
    [System.NonSerialized]
    public static float CAMERA_Y_MAX = 60.0f;
    [System.NonSerialized]
    public static float CAMERA_X_MAX_SPEED = 25.0f;
    [System.NonSerialized]
    public static float CAMERA_Y_MAX_SPEED = 12.0f;
    [System.NonSerialized]
    public static float CAMERA_DISTANCE_MIN = 1.8f;
    [System.NonSerialized]
    public static float CAMERA_DISTANCE_MAX = 8.0f;
    [System.NonSerialized]
    public static float CAMERA_ROTATION_DISTANCE_K = 0.015f;
    [System.NonSerialized]
    public static float CAMERA_SWITCH_TARGET_SPEED = 5.0f;
    [System.NonSerialized]
    public static float CAMERA_CLIP_DISTANCE = 2.0f;

    [System.NonSerialized]
    public static float BOMB_BACK_TIME = 0.3f;

    [System.NonSerialized]
    public static float minBeamLength = 0.1f;
    /// <summary>
    /// Three density values, ranging from 600 to 7800.
    /// </summary>
    [System.NonSerialized]
    public static float[] beamDensity = { 600, 7800, 5000 };

    [System.NonSerialized]
    public static float breakSpeed = 2.0f;

    [System.NonSerialized]
    public static float bendAngle = 30;

    [System.NonSerialized]
    public static float maxAcceleration = 300.0f;
    
    [System.NonSerialized]
    public static float PICK_BOMB_COEF = 0.998f;

    /// <summary>
    /// Four bomb types, each built as (pushForce, explosionRadius, breakForce). The third has a
    /// negative push force, and the last two set breakForce to 1 while the first two leave it at 0.
    /// </summary>
    [System.NonSerialized]
    public static BombParameter[] BOMB_PARAMETERS = { new BombParameter(2000.0f, 0.5f, 0), new BombParameter(5000, 0.5f, 0), new BombParameter(-5000, 3.0f, 1), new BombParameter(50000, 4.0f, 1) };

    [System.NonSerialized]
    public static float minBombDelay = 1.0f;
    [System.NonSerialized]
    public static float bombDelayStep = 0.1f;

    [System.NonSerialized]
    public static float maxLevelTime = 12.0f;

    [System.NonSerialized]
    public static float aeroBombFallTime = 2.5f;

    [System.NonSerialized]
    public static float destroyJointRadius = 0.5f;

    /// <summary>
    /// Holds 60 entries of three comma-separated tokens each. Entries 1 to 20 start with 30,
    /// entries 21 to 40 with 40, and entries 41 to 60 with 50, which matches three blocks of
    /// LEVEL_COUNT.
    /// </summary>
    [System.NonSerialized]
    public static string[] environmentID = {
    	"30a,30b,30c",
        "30a,30b,30c",
        "30a,31b,32c",
        "30a,30b,30c",
        "30a,31b,32c",

        "30a,30b,30c",
        "30a,31b,32c",
        "30a,30b,30c",
        "30a,31b,32c",
        "30a,30b,30c",

        "30a,30b,30c",

        "30a,31b,32c",
        "30a,31b,32c",
        "30a,31b,32c",
        "30a,31b,32c",

        "30a,31b,32c",
        "30a,31b,32c",
        "30a,31b,32c",
        "30a,31b,32c",
        "30a,31b,32c",

        "40a,41b,42c",
    	"40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",

        "40a,41b,42c",
    	"40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",

        "40a,41b,42c",

        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",

        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",
        "40a,41b,42c",

        "50a,50b,51c",
        "50a,51b,50c",
        "50a,51b,50c",
        "51a,50b,50c",
        "50a,50b,51c",

        "50a,50b,51c",
        "51a,50b,50c",
        "50b,50b,51c",
        "50a,50b,50c",
        "50a,51b,50c",

        "50a,51a,51c",
        "50b,51b,51c",
        "50a,51a,51c",
        "50a,51b,50b",
        "50a,51b,51a",

        "50b,51b,51a",
        "50a,51a,51c",
        "50a,51b,51c",
        "50a,51b,51a",
        "50b,51a,51c"
    };
    
    [System.NonSerialized]
    public static int maxNameLength = 14;
    [System.NonSerialized]
    public static Vector2 zoneAnimSpeed = new Vector2(0.3f, 0.3f);

    [System.NonSerialized]
    public static float showAchievementTime = 1.5f;

    [System.NonSerialized]
    public static string likeLinkFaceBook = "http://studio.example/game/like.html";
    [System.NonSerialized]
    public static string link1 = "http://www.studio.example";
    [System.NonSerialized]
    public static string link2 = "http://www.publisher.example";

    [System.NonSerialized]
    public static float helpHideTime = 1.0f;
    [System.NonSerialized]
    public static float helpShowTime = 10.0f;
    [System.NonSerialized]
    public static float helpAfterShowTime = 3.0f;
    
    //учет очков
    [System.NonSerialized]
    public static int ZONE_POINTS = 4000;
    /// <summary>
    /// Height and bomb points are each a quarter of ZONE_POINTS.
    /// </summary>
    [System.NonSerialized]
    public static int HEIGHT_POINTS = 1000;
    [System.NonSerialized]
    public static int BOMB_POINTS = 1000;

    [System.NonSerialized]
    public static bool DONT_SHOW_CONGRATULATION = true;
    [System.NonSerialized]
    public static bool FORCE_ANIM_OBJ_EXPLOSION = true;
    [System.NonSerialized]
    public static bool NO_WOOD_BURN = true;
    [System.NonSerialized]
    public static bool NO_FIRE = true;
    [System.NonSerialized]
    public static bool DRAW_HEIGHT_PLANE = true;
    [System.NonSerialized]
    public static bool ENABLE_EXPLODE_FX = true;
    [System.NonSerialized]
    public static bool DISABLE_VERTICAL = true;

    [System.NonSerialized]
    public static Vector3[] bombRotationPosition = { Vector3.zero, Vector3.right, Vector3.forward,
      -Vector3.right, -Vector3.forward
    };

    /// <summary>
    /// Has five entries, the same count as bombRotationPosition; the first and last are both 0.
    /// </summary>
    [System.NonSerialized]
    public static float[] bombRotation = { 0, 270, 180, 90, 0 };

    /// <summary>
    /// Counts down by the deltaTime passed to CrashGameUpdate. Nothing resets it, so once it
    /// reaches zero every later update call goes on to CrashGame.
    /// </summary>
    [System.NonSerialized]
    static float _timeToCrash = 180.0f;

    /// <summary>
    /// Logs on every call, and with CRASH_PROJECT false that is all it does. With the flag on, the
    /// first call only sets _crash, so the inner branch runs from the second call on.
    /// </summary>
    public static void CrashGame()
    {
        Debug.Log("...test...");
        if (CRASH_PROJECT)
        {
            if (_crash)
            {
                GameObject go = null;
                go.name = "fuck!";
            }
            _crash = true;
        }
    }

    /// <summary>
    /// Returns at once while CRASH_PROJECT is false, so the countdown only moves when the flag is
    /// on. At 60 calls per second passing 1/60 each, the budget of 180 hits zero after 10800 calls.
    /// CrashGame then runs on that call and on every call after it.
    /// </summary>
    public static void CrashGameUpdate(float deltaTime)
    {
        if (!CRASH_PROJECT)
            return;
        _timeToCrash -= deltaTime;
        if (_timeToCrash <= 0)
            CrashGame();
    }

    /// <summary>
    /// Stays false until a CrashGame call with CRASH_PROJECT set, and nothing in the class clears
    /// it.
    /// </summary>
    [System.NonSerialized]
    static bool _crash = false;
}
