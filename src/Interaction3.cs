using System;
using Boo.Lang.Runtime;

//	Interaction3
//  
//  This script is attached on the main camera. When the player interacts, it casts a ray forward and passes the
//  game object that was hit on for handling: the tool is collected through its ToolState script, the number of
//  collected tools is updated, and the audio clip for that tool name is played.

[System.Serializable]
public class Interaction3 : UnityEngine.MonoBehaviour
{
    public UnityEngine.LayerMask layerMask;
    public float reach = 5;

    //variables for setting names of tools within mission 3
    private string GREASEGUN = "Capcom49";
    private string RATCHET = "Capcom50";
    private string HAMMER = "Capcom51";
    private string WRENCH = "Capcom52";
    private string HELMET = "Capcom53";
    private string TETHER = "Capcom54";
    private string IRCAMERA = "Capcom55";
    private string PGT = "Capcom56";
    private string RULER = "Capcom57";

    // variables for accessing external scripts
    private UnityEngine.GameObject mainCamera;
    private State3 state;
    private Inventory3 inventory;
    private Alert alert;
    private AudioPlayer3 audioPlayer;

public void Start()
{
    // Find the parts of the game we need so we can call their functions later
    mainCamera = UnityEngine.GameObject.Find("Main Camera");
    state = (State3) mainCamera.GetComponent(typeof(State3));
    inventory = (Inventory3) mainCamera.GetComponent(typeof(Inventory3));
    alert = (Alert) mainCamera.GetComponent(typeof(Alert));
    audioPlayer = (AudioPlayer3) mainCamera.GetComponent(typeof(AudioPlayer3));
}



    //ray casting
    public void Update ()
{
    UnityEngine.Vector3 forwardInteract = transform.TransformDirection(UnityEngine.Vector3.forward);
    UnityEngine.Debug.DrawRay(transform.position, (forwardInteract * reach), UnityEngine.Color.white);
    if (UnityEngine.Input.GetKeyDown("return") || UnityEngine.Input.GetKeyDown("space") || UnityEngine.Input.GetMouseButtonUp(0))
    {
        UnityEngine.RaycastHit interactHit;
        // The ray is limited to reach and to layerMask; only objects on those layers can be
        // collected.
        if (UnityEngine.Physics.Raycast(transform.position, forwardInteract, out interactHit, reach, layerMask))
        {
            UnityEngine.GameObject victim = interactHit.transform.gameObject;
            HandleInteraction(victim);
        }
    }
}

    //collects the tool through its ToolState script, updates the number of collected tools and plays
    //the audio associated with that tool.
    int toolsCollected = 0;

    public void HandleInteraction (object obj)
{
    // If the hit object has no ToolState, tool comes back empty and the Collect call below has
    // nothing to act on.
    object tool = UnityScript.Lang.UnityRuntimeServices.Invoke(obj, "GetComponent", new object[]{"ToolState"},
                                                               typeof(UnityEngine.MonoBehaviour));
    // The count goes up on every hit, before Collect is called and whether or not the name below
    // matches a tool.
    toolsCollected++;
    // State3 takes the absolute count, so this counter has to stay the only source of that number.
    state.SetNumToolsCollected(toolsCollected);
    UnityScript.Lang.UnityRuntimeServices.Invoke(tool, "Collect", new object[]
                                                                      {

                                                                      },
                                                 typeof(UnityEngine.MonoBehaviour));
    
    object objName = Boo.Lang.Runtime.RuntimeServices.GetProperty(obj, "name");

    // Names are compared exactly, including case; each tool object in the scene has to carry one
    // of these names to get its cue.
    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "Ggun"))
    {
        audioPlayer.Play(GREASEGUN);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "ratchet"))
    {
        audioPlayer.Play(RATCHET);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "hammer"))
    {
        audioPlayer.Play(HAMMER);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "wrench"))
    {
        audioPlayer.Play(WRENCH);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "helmet"))
    {
        audioPlayer.Play(HELMET);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "tether"))
    {
        audioPlayer.Play(TETHER);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "IR_camera"))
    {
        audioPlayer.Play(IRCAMERA);
    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "PGT"))
    {
        audioPlayer.Play(PGT);

    }
    else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(objName, "space_measure_tool_1"))
    {
        audioPlayer.Play(RULER);
    }
    else
    {
        //Do nothing
    }
}


    public void Main()
{
}
}
