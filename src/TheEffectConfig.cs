/*
 * Holds the game's tuning values as static fields: ball movement and rotation speeds and durations
 * for the normal, slow, fast, stop and rollback effects, counts of special bullets, supporter
 * settings, scoring and star thresholds, stars needed to unlock worlds, and classic-mode
 * generation settings. The fields are not readonly, so any code can change them at runtime, and
 * every reader sees the change.
 */
using UnityEngine;

public class TheEffectConfig
{
    /// <summary>
    /// Has four entries, matching the four entries of M_TOTAL_STAR_TO_UNLOCK_WORLD.
    /// </summary>
    public static string[] M_STR_NAME_WORLD = new string[] { "OASIS", "HILL COUNTRY", "DEAD VOLCANO", "UNDERGROUND"};
    /// <summary>
    /// Configuration of Ball in Gun.
    /// </summary>
    public static float M_FSPEED_OF_BALL_IN_GUN = 0.48f;
    public static float M_FBALL_ROTATION_INGUN_SPEED = -0.18f;

    /// <summary>
    /// Configuration of effect SLOW
    /// </summary>
    public static float M_FBALL_MOVE_SLOW_TIME = 5f;
    public static float M_FBALL_MOVE_SLOW_SPEED = 0.005f;
    public static float M_FBALL_ROTATION_SLOW_SPEED = -0.7f;

    /// <summary>
    /// Configuration of effect FAST
    /// </summary>
    public static float M_FBALL_MOVE_FAST_TIME = 2f;
    public static float M_FBALL_MOVE_FAST_SPEED = 0.1f;
    public static float M_FBALL_MOVE_FASTER_SPEED = 0.04f;
    public static float M_FBALL_ROTATION_FAST_SPEED = -8f;

    public static float M_FBALL_MOVE_FAST_SPEED_END = 0.4f;
    public static float M_FBALL_ROTATION_FAST_SPEED_END = -6.5f;

    /// <summary>
    /// Configuration of effect STOP
    /// </summary>
    public static float M_FBALL_MOVE_STOP_TIME = 5f;
    public static float M_FBALL_MOVE_STOP_SPEED = 0.0f;
    public static float M_FBALL_ROTATION_STOP_SPEED = 0f;

    /// <summary>
    /// Configuration of effect ROLLBACK
    /// </summary>
    public static float M_FBALL_ROLLBACK_SPEED = -0.2f;
    public static float M_FBALL_ROTATION_ROLLBACK_SPEED = -2f;
    public static float M_FBALL_ROLLBACK_NORMAL_SPEED = -0.2f;

    public static float M_FBALL_ROLLBACK_TIME = 4f;
    public static float M_FPERCENT_ROLLBACK_PATH = 0.2f;

    public static float M_FPERCENT_OF_PATH_ROLLBACK_REVIVE = 0.5f;

    /// <summary>
    /// Configuration of Ball in NORMAL mode
    /// </summary>
    public static float M_FBALL_MOVE_NORMAL_SPEED = 0.015f;
    public static float M_FBALL_ROTATION_NORMAL_SPEED = -2f;

    public static int M_INUMBER_OF_THUNDER_BULLET = 3;
    public static int M_INUMBER_OF_ARROW_BULLET = 5;
    public static int M_INUMBER_OF_7COLORBALL = 3;
    /// <summary>
    /// SupporterControl starts each round with this many shots, both in Start and in
    /// OnResetSupporter.
    /// </summary>
    public static int M_INUM_OF_BULLET_SUPPORT = 3;
    /// <summary>
    /// Seconds that SupporterControl waits between shots while it still has shots left.
    /// </summary>
    public static float M_FTIME_DELAY_SHOOT_SUPPORT = 1f;
    
    public static int[] M_TOTAL_STAR_TO_UNLOCK_WORLD = new int[] { 0, 80, 100, 120 };
    public static int M_INUM_TIME_SHOW_ARROW = 10;

    public static float M_FCOMBO_TIMEOUT = 0.5f;
    public static int M_ISCORE_EACH_BALL = 200;
    public static int M_ITAGET_SCORE_THIS_LEVEL = 0;
    /// <summary>
    /// The three star fractions rise from 0.5 to 0.7 to 0.83.
    /// </summary>
    public static float M_FPERCENT_GET_1_STAR = 0.5f;
    public static float M_FPERCENT_GET_2_STAR = 0.7f;
    public static float M_FPERCENT_GET_3_STAR = 0.83f;

    public static float FGEN_BALL_DELAY_TIME = 1.5f;

    /// <summary>
    /// The supporter's firing range, also used to scale its range circle.
    /// </summary>
    public static float M_FDISTANCE_OF_SUPORTER = 4f;

    public static int M_ITOTAL_BALL_OF_CLASSIC_MODE_DEFAULT = 50;
    public static float M_FSPEED_OF_CLASSIC_MODE_DEFAULT = 0.5f;
    public static int M_IDIFFERANCE_OF_TWO_LEVEL_CLASSIC_MODE = 30;
    /// <summary>
    /// The five group percentages add up to 100: 45, 35, 13, 5 and 2.
    /// </summary>
    public static int M_IPERCENT_GROUP_1_BALL = 45;
    public static int M_IPERCENT_GROUP_2_BALL = 35;
    public static int M_IPERCENT_GROUP_3_BALL = 13;
    public static int M_IPERCENT_GROUP_4_BALL = 5;
    public static int M_IPERCENT_GROUP_5_BALL = 2;

}
