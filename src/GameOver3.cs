/*
 * Scores a finished or failed mission and draws the results screen for it. Start runs once: it
 * takes the User, LevelInfo and State3 components from the Main Camera, computes the score with
 * CalcScore and passes it to User.UpdateStats along with the elapsed time, the EVA number and the
 * completion flag. OnGUI then redraws every frame a centred 720 by 520 group. The group holds the
 * user's stats panel, a mission panel made of two text columns whose rows line up, and a Done
 * button. Done, or releasing D, loads the Station_Orbit level, and every drawing method depends on
 * Start having filled info, user and stats.
 */
using System;
using Boo.Lang.Runtime;

//	GameOver3
//  
//  This script is used to process and display our mission results at the end of the mission (or when we die)
 
 
[System.Serializable]
public class GameOver3 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Component references taken from the Main Camera in Start and read by every drawing and
    /// scoring method, so nothing here works before Start has run.
    /// </summary>
    private LevelInfo info;
    private User user;
    private State3 stats;
    /// <summary>
    /// Set once Done is triggered; from then on each OnGUI pass shows the LOADING label until the
    /// scene changes.
    /// </summary>
    private bool loading = false;
    private UnityEngine.Color guiColor;
    private UnityEngine.Color guiColorDim;
    private UnityEngine.Color guiColorAttn;
    /// <summary>
    /// Held untyped as returned by Resources.Load and coerced to a GUISkin on each OnGUI call.
    /// </summary>
    private object guiSkin;
    public UnityEngine.AudioSource clickSound;
    /// <summary>
    /// Layout sizes in pixels; most rectangles below are sums of these values and fixed offsets
    /// inside the 720 by 520 group.
    /// </summary>
    private int BUTTON_WIDTH = 100;
    private int BUTTON_HEIGHT = 25;
    private int TEXTFIELD_WIDTH = 250;
    private int PAD = 5;
    private int GROUP_WIDTH = 720;
    private int GROUP_HEIGHT = 520;

    // Use this for initialization
    public void  Start ()
{
    guiColor = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
    guiColorDim = new UnityEngine.Color(0.6f, 0.6f, 0.6f, 1.0f);
    guiColorAttn = new UnityEngine.Color(1.0f, 0.0f, 0.0f, 1.0f);
    guiSkin = UnityEngine.Resources.Load("StationSkin");
    UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Main Camera");
    // User, LevelInfo and State3 must all sit on the object named Main Camera; State3 is looked up
    // by its type name string rather than by type.
    user = (User) mainCamera.GetComponent(typeof(User));
    UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                                "Loaded the User ",
                                                                user.Username()));
    info = (LevelInfo) mainCamera.GetComponent(typeof(LevelInfo));
    stats = (State3) mainCamera.GetComponent("State3");
    // info and stats must already be assigned because CalcScore reads stats. The score is computed
    // once here for UpdateStats; the screen recomputes it later for display.
    float score = CalcScore();
    user.UpdateStats(stats.GetTimeElapsedInSeconds(), info.GetEVANumber(), score, stats.MissionIsComplete());
    // Unlocks the cursor so the mouse can reach the Done button.
    UnityEngine.Screen.lockCursor = false;
}
	
	public void  OnGUI ()
{
    // The skin is set again on every call because GUI.skin applies only to the current OnGUI pass.
    UnityEngine.GUI.skin = (UnityEngine.GUISkin) Boo.Lang.Runtime.RuntimeServices.Coerce(guiSkin, typeof(UnityEngine.GUISkin));
    // Backdrop covering the screen, inset 20 pixels on each side.
    UnityEngine.GUI.Box(new UnityEngine.Rect(20, 20, (UnityEngine.Screen.width - 40), (UnityEngine.Screen.height - 40)),
                        string.Empty);
    // Centres the group, which on a 1280 by 720 screen starts at (280, 100); until EndGroup every
    // rectangle is relative to that corner.
    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - GROUP_WIDTH / 2,
                                                    UnityEngine.Screen.height / 2 - GROUP_HEIGHT / 2, GROUP_WIDTH, GROUP_HEIGHT));
    // The user panel takes the left side of the group and the mission panel takes the right side.
    ShowUserStats();
    ShowMissionStats();
    //close button
    UnityEngine.GUI.backgroundColor = guiColorAttn;
    // Done sits at (600, 475) inside the group, just below both 420-pixel panels. It also fires on
    // a KeyUp event for D, so releasing that key triggers it without a click.
    if (UnityEngine.GUI.Button(new UnityEngine.Rect(700 - BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD,
                                                    BUTTON_WIDTH, BUTTON_HEIGHT), "Done") ||
        (UnityEngine.Event.current.type.Equals(UnityEngine.EventType.KeyUp) &&
         (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.D)))
    {
        // Marks the event as used so other GUI code in this frame does not react to the same click
        // or key release.
        UnityEngine.Event.current.Use();
        clickSound.Play();
        loading = true;
        user.StayLoggedIn();
        UnityEngine.Application.LoadLevel("Station_Orbit");
    }
    // Draws an underscore 36 pixels in from the button's left edge and 5 pixels below its top.
    UnityEngine.GUI.Label(new UnityEngine.Rect(700 - BUTTON_WIDTH + 36, 25 + BUTTON_HEIGHT + PAD + 420 + PAD,
                                               BUTTON_WIDTH, BUTTON_HEIGHT), "_");
    // Restores the background colour so only the Done button is tinted red.
    UnityEngine.GUI.backgroundColor = guiColor;
    // loading may have been set just above in this same pass, so the label appears in the frame
    // the button is pressed.
    if (loading)
    {
        UnityEngine.GUI.color = guiColorAttn;
        // Placed at (310, 480), level with the right panel's left edge and slightly below the Done
        // button.
        UnityEngine.GUI.Label(new UnityEngine.Rect(20 + TEXTFIELD_WIDTH + 40, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + PAD,
                                                   BUTTON_WIDTH * 2, BUTTON_HEIGHT), "LOADING ...", "heading");
        // GUI.color is reset so later drawing is not tinted red.
        UnityEngine.GUI.color = guiColor;
    }
    UnityEngine.GUI.EndGroup();
}
	
    public void ShowUserStats() 
{
    // Draws the username as a heading at (20, 20) through a runtime-dispatched GUI.Label call.
    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]
                                                                                      {
                                                                                          new UnityEngine.Rect(20, 20, TEXTFIELD_WIDTH, BUTTON_HEIGHT),
                                                                                          user.Username(), "heading"
                                                                                      },
                                                 typeof(UnityEngine.MonoBehaviour));
    // The left panel is 250 by 420 under the heading, and the stats text below is inset by PAD on
    // every side, which gives a 240 by 410 area.
    UnityEngine.GUI.Box(new UnityEngine.Rect(20, 20 + BUTTON_HEIGHT, TEXTFIELD_WIDTH, 420), string.Empty);
    UnityEngine.GUI.Label(new UnityEngine.Rect(20 + PAD, 20 + BUTTON_HEIGHT + PAD, TEXTFIELD_WIDTH - (2 * PAD),
                                               420 - (2 * PAD)), user.PrintStats());
}
	
	public void  ShowMissionStats ()
{
    // The right panel starts 40 pixels past the left panel, at x = 310, and is 390 pixels wide
    // (290 + BUTTON_WIDTH).
    UnityEngine.GUI.Label(new UnityEngine.Rect(20 + TEXTFIELD_WIDTH + 40, 20, 290 + BUTTON_WIDTH, BUTTON_HEIGHT),
                          "Mission Statistics", "heading");
    UnityEngine.GUI.Box(new UnityEngine.Rect(20 + TEXTFIELD_WIDTH + 40, 20 + BUTTON_HEIGHT, 290 + BUTTON_WIDTH, 420),
                        string.Empty);
    // The label column is drawn in the raLabel style at x = 310, where PAD and the trailing 5
    // cancel, and is 200 wide.
    UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI),
                                                      "Label",
                                                      new object[]
                                                          {
                                                              new UnityEngine.Rect(20 + TEXTFIELD_WIDTH + 40 + PAD - 5,
                                                                                   20 + BUTTON_HEIGHT + PAD, 200,
                                                                                   420 - (2 * PAD)), PrintMissionStatsLHS(),
                                                              "raLabel"
                                                          },
                                                      typeof(UnityEngine.MonoBehaviour));
    // The value column starts at x = 520 (310 + 5 + 100 + 5 + 100) and has the same top and height
    // as the label column, so rows of the two strings line up.
    UnityEngine.GUI.Label(new UnityEngine.Rect(20 + TEXTFIELD_WIDTH + 40 + PAD + 100 + PAD + BUTTON_WIDTH,
                                               20 + BUTTON_HEIGHT + PAD, 200, 420 - (2 * PAD)), PrintMissionStatsRHS());
}

/// <summary>
/// Builds the label column as one string. Its newline counts match PrintMissionStatsRHS so each
/// label shares a row with its value: Expected Time falls on row 4, Time Bonus on row 8, Oxygen
/// Bonus on row 15 and Total Score on row 28 in both strings.
/// </summary>
[Boo.Lang.DuckTypedAttribute]
public object PrintMissionStatsLHS()
{
    // Only the first objective is read, so the array must hold at least one entry or indexing
    // throws.
    Boo.Lang.Hash[] objectives = stats.GetObjectives();
    // The nested additions read from the inside out. They start with Spacewalk and the EVA number,
    // append each label with its blank rows, then add the first objective's description and a
    // colon, and end with Total Score.
    object statement = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                             RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                             RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                                                                   RuntimeServices.
                                                                                                       InvokeBinaryOperator
                                                                                                       ("op_Addition",
                                                                                                        RuntimeServices.
                                                                                                            InvokeBinaryOperator
                                                                                                            ("op_Addition",
                                                                                                             RuntimeServices.
                                                                                                                 op_Addition
                                                                                                                 (RuntimeServices.
                                                                                                                      op_Addition
                                                                                                                      (RuntimeServices.
                                                                                                                           op_Addition
                                                                                                                           (RuntimeServices.
                                                                                                                                op_Addition
                                                                                                                                (RuntimeServices.
                                                                                                                                     op_Addition
                                                                                                                                     (RuntimeServices.
                                                                                                                                          op_Addition
                                                                                                                                          (RuntimeServices.
                                                                                                                                               op_Addition
                                                                                                                                               (RuntimeServices.
                                                                                                                                                    op_Addition
                                                                                                                                                    (RuntimeServices.
                                                                                                                                                         op_Addition
                                                                                                                                                         (RuntimeServices.
                                                                                                                                                              op_Addition
                                                                                                                                                              ("Spacewalk ",
                                                                                                                                                               info.
                                                                                                                                                                   GetEVANumber()),
                                                                                                                                                         "\n\n\n"),
                                                                                                                                                    "Expected Time:"),
                                                                                                                                               "\n\nTime Elapsed:"),
                                                                                                                                          "\n\nTime Bonus:"),
                                                                                                                                     "\n\n\nOxygen Remaining:"),
                                                                                                                                "\n\n"),
                                                                                                                           "\n\nOxygen Bonus:"),
                                                                                                                      "\n\n\nTools Collected:"),
                                                                                                                 "\n\n"),
                                                                                                            "\n\nTools Bonus:"),
                                                                                                       "\n\n\n"),
                                                                                                  objectives[0]["description"]),
                                                             ":"),
                                                         "\n\n\n"), "Total Score:");
    return statement;
}

/// <summary>
/// Builds the value column row by row against the labels from PrintMissionStatsLHS. Each bonus is
/// shown as a small worked sum: its operands, a minus or x line, a dashed rule and the result.
/// </summary>
public string PrintMissionStatsRHS() {
    int expectedTime = stats.GetExpectedTime();
    int timeElapsed = stats.GetTimeElapsedInSeconds();
    // Goes negative when the player runs over time: expected 300 s and elapsed 340 s shows -40.
    int timeBonus = (expectedTime - timeElapsed);        //time bonus is that many points
    float OxyRemaining = stats.GetRemainingOxygen();
    // Rounded as GameOver shows it: 0.456 oxygen gives 46 points.
    int oxyBonus = System.Convert.ToInt32(OxyRemaining * 100);          //oxygen bonus is oxygen remaining times 100
    int numToolsCollected = stats.GetNumToolsCollected();
    int toolsBonus = numToolsCollected * 100;            //100 points per tool collected
    Boo.Lang.Hash[] objectives = stats.GetObjectives();
    string objectiveAwarded = "Incomplete";
    // Shows the objective's value as text when its status is truthy, and Incomplete otherwise.
    if (RuntimeServices.ToBool(objectives[0]["status"])) { objectiveAwarded = "" + objectives[0]["value"]; }     //the primary objective is worth a lot
    // The total is rounded, as UpdateStats stores it.
    int totalScore = System.Convert.ToInt32(CalcScore());
    string statement = "MISSION FAILED";
   // The header is chosen first and the rows are appended to it.
   if (stats.MissionIsComplete()) { statement = "MISSION SUCCESSFUL";};
    // Row layout for a completed mission. OxyRemaining is printed with up to two decimals, so
    // 0.456 shows as 0.46 and 1.0 as 1.
    statement += "\n\n\n" + expectedTime + " s" + "\n-" + "\n"
                + timeElapsed + " s" + "\n----" + "\n" + timeBonus + "\n" + "\n\n"
                + OxyRemaining.ToString("0.##") + "\nx" + "\n" + "100" + "\n----" + "\n" + oxyBonus
                + "\n" + "\n\n" + numToolsCollected + "\nx" + "\n" + "100"
                + "\n----" + "\n" + toolsBonus
                + "\n" + "\n\n" + objectiveAwarded + "\n\n" + "\n" + totalScore;
    // A failed mission rebuilds the whole string and prints Not Awarded for the time and oxygen
    // bonuses that CalcScore zeroes. The tools bonus, objective and rounded total are shown as for
    // a success.
    if (!stats.MissionIsComplete()) { statement = "MISSION FAILED"
                                                    + "\n\n\n" + expectedTime + " s" + "\n-" + "\n"
                                                    + timeElapsed + " s" + "\n----" + "\n" + "Not Awarded"
                                                    + "\n" + "\n\n"
                                                    + OxyRemaining.ToString("0.##") + "\nx" + "\n" + "100"
                                                    + "\n----" + "\n" + "Not Awarded"
                                                    + "\n" + "\n\n"
                                                    + numToolsCollected + "\nx" + "\n" + "100"
                                                    + "\n----" + "\n" + toolsBonus
                                                    + "\n" + "\n\n" + objectiveAwarded + "\n\n" + "\n" + totalScore; 
    }
    return statement;
}

/// <summary>
/// Sums the bonuses from the current State3 values. It runs once in Start and again on every OnGUI
/// pass through PrintMissionStatsRHS.
/// </summary>
public float CalcScore() {
    int expectedTime = stats.GetExpectedTime();
    int timeElapsed = stats.GetTimeElapsedInSeconds();
    // An overrun makes this negative, which lowers the total on a completed mission.
    int timeBonus = (expectedTime - timeElapsed);        //time bonus is that many points
    float OxyRemaining = stats.GetRemainingOxygen();
    float oxyBonus = OxyRemaining * 100;          //oxygen bonus is oxygen remaining times 100
    if (!stats.MissionIsComplete()) {
        timeBonus = 0;
        oxyBonus = 0;
    }        //credit earned only if mission is complete
    Boo.Lang.Hash[] objectives = stats.GetObjectives();
    int numToolsCollected = stats.GetNumToolsCollected();
    int toolsBonus = numToolsCollected * 100;            //100 points per tool collected
    // Example: expected 600 s, elapsed 420 s, oxygen 0.5 and three tools give 180 + 50 + 300 = 530
    // when complete, and 0 + 0 + 300 = 300 when failed.
    float score = timeBonus + oxyBonus + toolsBonus;
    if (RuntimeServices.ToBool(objectives[0]["status"])) {
        // The objective value is added through dynamic addition and the result is unboxed as a
        // float, so a value of 1000 lifts 530 to 1530. This happens whenever status is truthy,
        // including on a failed mission.
        score = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", score, objectives[0]["value"]));
    }     //the primary objective is worth a lot
    return score;
}


public void Main() {}
}
