/*
 * Shows the end-of-mission screen. Start finds the User and LevelInfo components on the "Main
 * Camera" object, gets the state object from LevelInfo, computes the score and sends the elapsed
 * time, spacewalk number, score and completion flag to the user's stats. OnGUI then draws a
 * centred panel every frame: the user's stats on the left and a two-column mission breakdown on
 * the right. In that breakdown, PrintMissionStatsLHS supplies the labels and PrintMissionStatsRHS
 * the matching values, line for line. Clicking Done or releasing D keeps the user logged in and
 * loads the "Station_Orbit" scene.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class GameOver : MonoBehaviour
{
    public AudioSource clickSound;

    private LevelInfo info;
    private User user;
    /// <summary>
    /// Typed dynamic because the state component is fetched by name, and its time, oxygen,
    /// objective and completion methods are resolved at run time.
    /// </summary>
    private dynamic stats;
    /// <summary>
    /// Set once Done is triggered, so that OnGUI shows the loading label until the scene changes.
    /// </summary>
    private bool loading = false;
    private Color guiColor;
    private Color guiColorDim;
    private Color guiColorAttn;
    /// <summary>
    /// Kept as object and cast to GUISkin each time OnGUI assigns it.
    /// </summary>
    private object guiSkin;

    // CONSTANTS, DIMENSIONS
    private int BUTTON_WIDTH = 100;
    private int BUTTON_HEIGHT = 25;
    private int TEXTFIELD_WIDTH = 250;
    private int PAD = 5;

    /// <summary>
    /// Size of the inner GUI group. OnGUI draws a backing box 40 pixels larger in each dimension
    /// around the same centre, which leaves a 20-pixel border.
    /// </summary>
    private int GROUP_WIDTH = 720;
    private int GROUP_HEIGHT = 520;

    public void Start() {
        guiColor = new Color(1,1,1,1f);
        guiColorDim = new Color(0.6f,0.6f,0.6f,1f);
        guiColorAttn = new Color(1,0,0, 1f);
        guiSkin = Resources.Load("StationSkin");

        var mainCamera = GameObject.Find("Main Camera");
        user = (User) mainCamera.GetComponent(typeof(User));
        Debug.Log("Loaded the User " + user.Username());

        info = (LevelInfo) mainCamera.GetComponent(typeof(LevelInfo));
        stats = info.GetStateObject();

        // The stats update happens only here in Start, so it runs once each time this scene loads,
        // while the on-screen score is recomputed every frame.
        var score = CalcScore();
        user.UpdateStats(
            stats.GetTimeElapsedInSeconds(),
            info.GetEVANumber(),
            score,
            stats.MissionIsComplete()
        );

        // Frees the cursor so the player can click Done.
        Screen.lockCursor = false;
    }

    public void OnGUI() {
        GUI.skin = (GUISkin) guiSkin;

        // On a 1280x720 screen this box sits at x = 640 - 380 = 260, y = 360 - 280 = 80 and
        // measures 760x560.
        GUI.Box(new Rect(
            Screen.width / 2 - (GROUP_WIDTH + 40) / 2,
            Screen.height / 2 - (GROUP_HEIGHT + 40) / 2,
            GROUP_WIDTH + 40,
            GROUP_HEIGHT + 40
        ),string.Empty);

        GUI.BeginGroup(new Rect(
            Screen.width / 2 - GROUP_WIDTH / 2,
            Screen.height / 2 - GROUP_HEIGHT / 2,
            GROUP_WIDTH,
            GROUP_HEIGHT
        ));

            ShowUserStats();
            ShowMissionStats();

            GUI.backgroundColor = guiColorAttn;
            // Within the group the button sits at x = 700 - 100 = 600, y = 20 + 25 + 5 + 420 + 5 =
            // 475, just below the 420-high stat boxes. Releasing the D key takes the same path as
            // a click.
            if (GUI.Button(new Rect(
                700 - BUTTON_WIDTH,
                20 + BUTTON_HEIGHT + PAD + 420 + PAD,
                BUTTON_WIDTH,
                BUTTON_HEIGHT
            ), "Done")
            || (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.D))
            {
                // Consumes the event so other GUI code later in this pass does not react to it as
                // well.
                Event.current.Use();
                clickSound.Play();
                loading = true;
                user.StayLoggedIn();
                Application.LoadLevel("Station_Orbit");
            }
            // Draws an underscore 36 pixels right of and 5 pixels below the button's origin, over
            // the button face.
            GUI.Label(new Rect(
                700 - BUTTON_WIDTH + 36,
                25 + BUTTON_HEIGHT + PAD + 420 + PAD,
                BUTTON_WIDTH,
                BUTTON_HEIGHT
            ), "_");

        // Restores the default background tint so controls drawn later do not take the alert
        // colour.
        GUI.backgroundColor = guiColor;

        // The label appears at x = 20 + 250 + 40 = 310, y = 480, to the left of the Done button.
        if (loading) {
            GUI.color = guiColorAttn;
            GUI.Label(new Rect(
                20 + TEXTFIELD_WIDTH + 40,
                20 + BUTTON_HEIGHT + PAD + 420 + PAD + PAD,
                BUTTON_WIDTH * 2,
                BUTTON_HEIGHT
            ), "LOADING ...", "heading");
            GUI.color = guiColor;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Left column: the username heading at (20,20) with a 420-high box below it, and the stats
    /// text inset by PAD (5) on every side.
    /// </summary>
    public void ShowUserStats() {
        GUI.Label(new Rect(
            20,
            20,
            TEXTFIELD_WIDTH,
            BUTTON_HEIGHT
        ), (string) user.Username(), "heading");

        GUI.Box(new Rect(
            20,
            20 + BUTTON_HEIGHT,
            TEXTFIELD_WIDTH,
            420
        ), string.Empty);

        GUI.Label(new Rect(
            20 + PAD,
            20 + BUTTON_HEIGHT + PAD,
            TEXTFIELD_WIDTH - 2 * PAD,
            420 - 2 * PAD
        ), user.PrintStats());
    }

    /// <summary>
    /// Right column starts at x = 310 and is 290 + 100 = 390 wide, so it ends at x = 700, the same
    /// right edge as the Done button. Labels are right-aligned from x = 310 and values start at x =
    /// 520.
    /// </summary>
    public void ShowMissionStats() {
        GUI.Label(new Rect(
            20 + TEXTFIELD_WIDTH + 40,
            20,
            290 + BUTTON_WIDTH,
            BUTTON_HEIGHT
        ), "Mission Statistics", "heading");

        GUI.Box(new Rect(
            20 + TEXTFIELD_WIDTH + 40,
            20 + BUTTON_HEIGHT,
            290 + BUTTON_WIDTH,
            420
        ), string.Empty);        

        GUI.Label(new Rect(
            20 + TEXTFIELD_WIDTH + 40 + PAD - 5,
            20 + BUTTON_HEIGHT + PAD,
            200,
            420 - 2 * PAD
        ), PrintMissionStatsLHS(), "raLabel");

        GUI.Label(new Rect(
            20 + TEXTFIELD_WIDTH + 40 + PAD + 100 + PAD + BUTTON_WIDTH,
            20 + BUTTON_HEIGHT + PAD,
            200,
            420 - 2 * PAD
        ), (string) PrintMissionStatsRHS());
    }

    /// <summary>
    /// The newline runs mirror PrintMissionStatsRHS so each label lines up with its value. Changing
    /// the line count of one string means changing the other the same way.
    /// </summary>
    public string PrintMissionStatsLHS() {
        var objs = stats.GetObjectives();
        return
            "Spacewalk " + info.GetEVANumber() + 
            "\n\n\n" +
            "Expected Time:" +
            "\n\nTime Elapsed:" +
            "\n\nTime Bonus:" +
            "\n\n\nOxygen Remaining:" +
            "\n\n" +
            "\n\nOxygen Bonus:" +
            GetObjsLHS(objs) +
            "\n\nObjective Score:" +
            "\n\n\n" +
            "Total Score:"
        ;
    }

    /// <summary>
    /// Builds the value column. Mixing dynamic values into the concatenation makes the result
    /// dynamic, which is why it is returned as object.
    /// </summary>
    public object PrintMissionStatsRHS() {
        var expectedTime = stats.GetExpectedTime();
        var timeElapsed = stats.GetTimeElapsedInSeconds();
        // Nothing clamps this value, so it goes negative when the mission overruns: expected 300,
        // elapsed 360 gives -60.
        var timeBonus = expectedTime - timeElapsed;
        var oxLeft = stats.GetRemainingOxygen();
        // Oxygen fraction shown as a whole number, e.g. 0.456 becomes 46. Convert.ToInt32 rounds
        // halves to even.
        var oxLeftFormatted = System.Convert.ToInt32(oxLeft * 100);
        var objs = stats.GetObjectives();
        int score = System.Convert.ToInt32(CalcScore());
        var missionStatus = "MISSION FAILED";
        if (stats.MissionIsComplete()) missionStatus = "MISSION SUCCESSFUL";

        var toReturn =
            string.Empty +
            missionStatus +
            "\n\n\n" +
            expectedTime + " s" +
            "\n-" +
            "\n" +
            timeElapsed + " s" +
            "\n----" +
            "\n" +
            timeBonus +
            "\n" +
            "\n\n" +
            oxLeft.ToString("0.##") +
            "\nx" +
            "\n" +
            "100" +
            "\n----" +
            "\n" +
            oxLeftFormatted +
            "\n" +
            GetObjsRHS(objs) +
            "\n----" +
            "\n" +
            CalcObjSubtotal() +
            "\n\n" +
            "\n" +
            score
        ;

        // On failure the string is rebuilt with "Not Awarded" in place of the time and oxygen
        // bonuses, matching CalcScore zeroing them. The line count stays the same, so the labels
        // still align.
        if (!stats.MissionIsComplete()) {
            toReturn =            
                string.Empty +
                missionStatus +
                "\n\n\n" +
                expectedTime + " s" +
                "\n-" +
                "\n" +
                timeElapsed + " s" +
                "\n----" +
                "\nNot Awarded" +
                "\n" +
                "\n\n" +
                oxLeft.ToString("0.##") +
                "\nx" +
                "\n" +
                "100" +
                "\n----" +
                "\nNot Awarded" +
                "\n" +
                GetObjsRHS(objs) +
                "\n----" +
                "\n" +
                CalcObjSubtotal() +
                "\n\n" +
                "\n" +
                score
            ;
        }
        return toReturn;
    }

    /// <summary>
    /// Sums the value of every objective whose status is true, with no time or oxygen bonus:
    /// objectives worth 50 (done) and 30 (not done) give 50.
    /// </summary>
    public int CalcObjSubtotal() {
        var objs = stats.GetObjectives();
        var returnVal = 0;
        foreach (var obj in objs) {
            if (obj["status"]) {
                returnVal = System.Convert.ToInt32(returnVal + obj["value"]);
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Example: expected 300 s, elapsed 240 s and oxygen 0.5 give 60 + 50 = 110; adding a completed
    /// objective worth 100 makes 210. On a failed mission the same inputs give 100.
    /// </summary>
    public object CalcScore() {
        var expectedTime = stats.GetExpectedTime();
        var timeElapsed = stats.GetTimeElapsedInSeconds();
        var timeBonus = expectedTime - timeElapsed;
        var oxLeft = stats.GetRemainingOxygen();
        var oxLeftPercent = oxLeft * 100;
        if (!stats.MissionIsComplete()) {
            timeBonus = 0;
            oxLeftPercent = 0;
        }
        var objs = stats.GetObjectives();
        var total = timeBonus + oxLeftPercent;
        foreach (var obj in objs) {
            if (obj["status"]) {
                total += obj["value"];
            }
        }
        return total;
    }

    /// <summary>
    /// Starts with one newline, then adds two per objective. The value column likewise has one
    /// newline before GetObjsRHS, so each description pairs with its value.
    /// </summary>
    public string GetObjsLHS(object objs) {
        var text = "\n";
        foreach (dynamic objective in (IEnumerable) objs) {
            text += "\n\n" + objective["description"] + ":";
        }
        return text;
    }

    /// <summary>
    /// Completed objectives show their value and unfinished ones show "Incomplete", one entry per
    /// objective in the same order as GetObjsLHS.
    /// </summary>
    public string GetObjsRHS(object objs) {
        var text = string.Empty;
        foreach (dynamic objective in (IEnumerable) objs) {
            if (objective["status"]) {
                text += "\n\n" + objective["value"];
            } else {
                text += "\n\nIncomplete";
            }
        }
        return text;
    }
}
