using System;
using UnityEngine;

/// <summary>
/// Centred modal with Complete and Not Yet; C and N key releases do the same as the buttons.
/// </summary>
[System.Serializable]
public class AbortMissionDialog3 : MonoBehaviour
{

    // The dialog consists of three controls grouped together - the header,
    // and two buttons.
    private int GROUP_WIDTH = 210;
    private int GROUP_HEIGHT = 90;

    private State3 state;

    public AudioSource clickSound;

    // Use this for initialization
    public void Start()
    {
        // Needs a State3 on this same object.
        state = (State3) gameObject.GetComponent(typeof(State3));
    }

    public void OnGUI()
    {
        // Find center of the screen
        GUI.BeginGroup(new Rect(Screen.width / 2 - GROUP_WIDTH / 2, Screen.height / 2 - GROUP_HEIGHT / 2, GROUP_WIDTH, GROUP_HEIGHT));

        // All rectangles are now adjusted to the group. (0,0) is the topleft
        // corner of the group.
        GUI.Box(new Rect(0, 0, GROUP_WIDTH, GROUP_HEIGHT), "\nComplete the mission?");

        // Use marks the event consumed so no other control reacts to the same click or key.
        if (GUI.Button(new Rect(10, 50, 90, 25), "Complete") || Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.C)
        {
            Event.current.Use();
            clickSound.Play();
            // Finishing from here always counts as objective 1 before the debriefing loads.
            state.SetObjective1Complete();
            state.LoadDebriefingScreen();
        }

        if (GUI.Button(new Rect(110, 50, 90, 25), "Not Yet") || Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.N)
        {
            Event.current.Use();
            clickSound.Play();
            state.DismissAbortDialog();
        }
        // Underscores placed under the first letter of each button label to hint the C and N
        // shortcuts.
        GUI.Label(new Rect(10 + 20, 55, 90, 25), "_");
        GUI.Label(new Rect(110 + 26, 55, 90, 25), "_");

        GUI.EndGroup();
    }
}
