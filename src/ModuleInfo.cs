/*
 * Shows on-screen labels and descriptions for space station modules, and opens a module's web page
 * when the LaunchBrowser button is released. Each module has its own table holding a display name,
 * a description, a page address, its scene object and two proximity flags. The constructor gathers
 * these tables under keys that are also the names of scene objects. Start finds those objects and
 * keeps only the modules it finds in a list, which OnGUI draws from and Update scans. SetNear and
 * SetFar change the flags by key, and SetIsEnabled, SetDoUpdates and ToggleDisplay switch the
 * feature or its trigger objects on and off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ModuleInfo : MonoBehaviour {

/// <summary>
/// Every module table has the same six keys. "object" stays null until Start finds the scene
/// object, and "near" and "far" start false until SetNear or SetFar changes them.
/// </summary>
private Hashtable unity = new Hashtable {{"displayName", "Unity Node 1"}, {"description", "The Unity Node is a connecting passageway to living and work areas of the International Space Station. It was the first major U.S.-built component of the station. Unity Node was delivered during STS-88 on Space Shuttle Endeavour in December 1998. It has six hatches that serve as docking ports for the other modules."}, 
								 {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/node1.html"},
								 {"object", null},
								 {"near", false},
								 {"far", false}};

private Hashtable quest = new Hashtable {{"displayName", "Quest Joint Airlock"}, {"description", "The airlock is the primary path for International Space Station spacewalk entry and departure for U.S. spacesuits, which are known as Extravehicular Mobility Units, or EMUs. In addition, the Joint Airlock is designed to support the Russian Orlan spacesuit for spacewalks. The Joint Airlock acts as a stowage area for EMU hardware as well as a staging area for crewmembers preparing to conduct a spacewalk. A combination of the depress pump and pressure equalization valves located within the hatches accommodate the depressurization/pressurization capability of the airlock."},
					 {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/quest.html"},
					 {"object", null},
					 {"near", false},
					 {"far", false}};

private Hashtable destiny = new Hashtable {{"displayName", "U.S. Destiny Laboratory"}, {"description", "Destiny is the primary research laboratory for U.S. payloads, supporting a wide range of experiments and studies contributing to health, safety and quality of life for people all over the world. The laboratory was designed to hold sets of modular racks that could be added, removed or replaced as necessary. They can contain fluid and electrical connectors, video equipment, sensors, controllers and motion dampeners to support whatever experiments are housed in them."},
					   {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/destiny.html"},
					   {"object", null},
					   {"near", false},
				  	   {"far", false}};

private Hashtable tranquility = new Hashtable {{"displayName", "Tranquility Module"}, {"description", "The Node 3 module, also known as Tranquility, will be one of the last components added to the International Space Station. The pressurized section will provide additional room for crew members and many of the space station's life support and environmental control systems already on board. These systems include air revitalization, oxygen generation and water recycling. A waste and hygiene compartment and a treadmill also will be relocated from other areas of the station."},
					    	{"website", "http://www.nasa.gov/centers/kennedy/stationpayloads/tranquility.html"},
					     	{"object", null},
					     	{"near", false},
						    {"far", false}};

private Hashtable cupola = new Hashtable {{"displayName", "Cupola Module"}, {"description", "Cupola might be considered the ultimate observation deck, and it's bound for the International Space Station. The module was built for the European Space Agency by Alenia Spazio in Turin, Italy, and then shipped to NASA's Kennedy Space Center in Florida in October 2004. The small, dome-shaped module has seven windows -- six around the sides and one on top -- that can be shuttered when not in use to protect them from micrometeoroids and the harsh space environment."},
					  {"website", "http://www.nasa.gov/centers/kennedy/stationpayloads/cupola.html"},
					  {"object", null},
					  {"near", false},
					  {"far", false}};

private Hashtable harmony = new Hashtable {{"displayName", "Harmony Node 2"}, {"description", "Harmony provides a passageway between three station science experiment facilities: the U.S. Destiny Laboratory, the Kibo Japanese Experiment Module, and the European Columbus Laboratory. It also provides connecting ports for Multi-Purpose Logistics Modules, the Japanese H II Transfer Vehicle and the Pressurized Mating Adapter 2 to which space shuttles dock. The Space Station Robotic Arm, Canadarm2, can operate from a powered grapple fixture on the exterior of Node 2."},
					  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/node2.html"},
					  {"object", null},
					  {"near", false},
					  {"far", false}};

private Hashtable columbus = new Hashtable {{"displayName", "Columbus Module"}, {"description", "The Columbus laboratory module is the European Space Agency's largest single contribution to the space station. Columbus is about 23 feet long and 15 feet wide, allowing it to hold 10 \"racks\" of experiments, each approximately the size of a phone booth. Each rack provides independent controls for power and cooling, as well as communication links to earthbound controllers and researchers."},
						{"website", "http://www.nasa.gov/mission_pages/station/structure/Columbus_module.html"},
						{"object", null},
						{"near", false},
					  	{"far", false}};

private Hashtable jem = new Hashtable {{"displayName", "Kibo Japanese Experiment Module"}, {"description", "The Japanese Experiment Module, or JEM, called Kibo -- which means \"hope\" in Japanese -- is Japan's first human space facility and enhances the unique research capabilities of the International Space Station. Kibo consists of six components: two research facilities -- the Pressurized Module and Exposed Facility; a Logistics Module attached to each of them; a Remote Manipulator System; and an Inter-Orbit Communication System unit. Kibo also has a scientific airlock through which experiments are transferred and exposed to the external environment of space."},
				   {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/jem.html"},
				   {"object", null},
				   {"near", false},
				   {"far", false}};

private Hashtable zarya = new Hashtable {{"displayName", "Zarya Module"}, {"description", "The Zarya Module, also known by the technical term Functional Cargo Block and the Russian acronym FGB, was the first component launched for the International Space Station. This module was designed to provide the station's initial propulsion and power. The module's 16 fuel tanks combined can hold more than 5.4 metric tons (6 tons) of propellant. The attitude control system for the module includes 24 large steering jets and 12 small steering jets. Two large engines were available for reboosting the spacecraft and making major orbital changes before Zvezda arrived."},
					 {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/fgb.html"},
					 {"object", null},
				  	 {"near", false},
				  	 {"far", false}};

private Hashtable zvezda = new Hashtable {{"displayName", "Zvezda Service Module"}, {"description", "The Service Module was the first fully Russian contribution to the International Space Station and serves as the early cornerstone for the first human habitation of the station. The module provides the early station living quarters, life support system, electrical power distribution, data processing system, flight control system and propulsion system."},
					  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/sm.html"},
				      {"object", null},
					  {"near", false},
					  {"far", false}};

private Hashtable mplm = new Hashtable {{"displayName", "Multi-Purpose Logistics Modules"}, {"description", "The three Multi-Purpose Logistics Modules, or MPLMs, which were built by the Italian Space Agency, are pressurized modules that serve as the International Space Station's \"moving vans,\" carrying equipment, experiments and supplies to and from the Station aboard the Space Shuttle."},
					{"website", "http://www.nasa.gov/mission_pages/station/structure/elements/mplm.html"},
					{"object", null},
					{"near", false},
					{"far", false}}; 

private Hashtable p1 = new Hashtable {{"displayName", "P1 Truss"}, {"description", "The P1 Truss provides structural support for the Active Thermal Control System, Mobile Transporter and one Crew and Equipment Translation Aid cart. The P1 Truss also has mounts for cameras and lights, and antenna support equipment for both UHF and S-band communications equipment."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable p3p4 = new Hashtable {{"displayName", "P3/P4 Truss"}, {"description", "The second port truss segment, the P3/P4 Truss, is attached to the first port truss segment, the P1 Truss."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable p5 = new Hashtable {{"displayName", "P5 Truss"}, {"description", "The third port truss segment, the P5 Truss, is attached to the second port truss segment, the P3/P4 Truss."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable p6 = new Hashtable {{"displayName", "P6 Truss"}, {"description", "The four primary functions of the P6 are the conversion or generation, storage, regulation and distribution of electrical power for the space station. The station derives its power from the conversion of solar energy into electrical power. The P6 Photovoltaic Power Module performs this energy conversion. "},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable s0 = new Hashtable {{"displayName", "S0 Truss"}, {"description", "The S0 Truss acts as the junction from which external utilities are routed to the International Space Station's pressurized modules. These utilities include power, data, video and ammonia for the Active Thermal Control System. The truss also provides a mounting point for electronic equipment."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable s1 = new Hashtable {{"displayName", "S1 Truss"}, {"description", "The S1 Truss provides structural support for the Active Thermal Control System, Mobile Transporter and one Crew and Equipment Translation Aid cart. The S1 Truss also has mounts for cameras and lights, as well as antenna support equipment for S-band communications equipment."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable s3s4 = new Hashtable {{"displayName", "S3/S4 Truss"}, {"description", "The second starboard truss segment, the S3/S4 Truss, is attached to the first starboard truss segment, the S1."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable s5 = new Hashtable {{"displayName", "S5 Truss"}, {"description", "The third starboard truss segment, the ITS S5 Truss, is attached to the S3/S4 Truss."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

private Hashtable s6 = new Hashtable {{"displayName", "S6 Truss"}, {"description", "The fourth starboard truss segment, the S6 Truss, is attached to the S5 Truss."},
				  {"website", "http://www.nasa.gov/mission_pages/station/structure/elements/its.html"},
				  {"object", null},
				  {"near", false},
				  {"far", false}};

/// <summary>
/// Maps each key, such as "unityInfo", to its module table. The same keys are the scene object
/// names that Start searches for, and the names that SetNear and SetFar expect.
/// </summary>
private Hashtable map;

/// <summary>
/// Holds only the module tables whose scene object was found, and it holds the same instances as
/// map. Because Hashtable order is unspecified, the order of this list is not fixed.
/// </summary>
private ArrayList index = new ArrayList();

/// <summary>
/// Gates both drawing and opening the browser. Start overwrites it, and SetIsEnabled changes it
/// later.
/// </summary>
private bool isEnabled = true;
/// <summary>
/// Gates drawing only. Update ignores it, so a page can still be opened while the labels are
/// hidden.
/// </summary>
private bool display = true;
private GUISkin guiBodyStyle;	//style for info body
private GUISkin guiTitleStyle;	//style for info title

/// <summary>
/// Field initializers run before this body, so every module table already exists when it is put
/// into map.
/// </summary>
public ModuleInfo () {
	map = new Hashtable {{"unityInfo", unity}, {"questInfo", quest}, {"destinyInfo", destiny}, {"tranquilityInfo", tranquility}, {"cupolaInfo", cupola}, {"harmonyInfo", harmony}, {"columbusInfo", columbus}, {"jemInfo", jem}, {"zaryaInfo", zarya}, {"zvezdaInfo", zvezda}, {"mplmInfo", mplm}, {"p1Info", p1}, {"p3p4Info", p3p4}, {"p5Info", p5}, {"p6Info", p6}, {"s0Info", s0}, {"s1Info", s1}, {"s3s4Info", s3s4}, {"s5Info", s5}, {"s6Info", s6}};
}

public void Start () {
	//get styles
	guiBodyStyle = (GUISkin)Resources.Load("InfoBodyStyle");
	guiTitleStyle = (GUISkin)Resources.Load("InfoTitleStyle");
	
	//set whether this should be enabled and allow updates or not
	isEnabled = (bool)gameObject.GetComponent<User>().GetModuleInfo();
	//find modules and add them to the list of modules
	foreach(DictionaryEntry module in map) {
		// Finds only an active object with exactly this name. A module with no such object gets
		// null here and is left out of index.
		GameObject current = GameObject.Find((string)module.Key);
		Hashtable mapEntry = (Hashtable)module.Value;
		if(current != null) {
			// The table in index is the same instance that map holds. A later SetNear or SetFar
			// call through map is therefore seen by OnGUI and Update through index.
			mapEntry["object"] = current;
			index.Add(mapEntry);
		}
	}
}

//draw display
public void OnGUI () {
	//draw modules' info
	if(isEnabled && display) {
		// A module is drawn only when "far" is true. The description box also needs "near" to be
		// true, so "near" without "far" draws nothing.
		foreach(Hashtable curModule in index) {
			//display info if it is the next module
			if((bool)curModule["far"]) {
				//access position on screen
				Vector3 loc = camera.WorldToScreenPoint(((GameObject)curModule["object"]).transform.position);
				// A module behind the camera has no place on screen.
				if(loc.z < 0) continue;
				//title
				int titleLoc = 23;
				string title = (string)curModule["displayName"];
				// The box width grows with the title length: "P1 Truss" has 8 characters and gets
				// 64 pixels.
				int titleSize = title.Length * 8;
				//display title block
				GUI.skin = guiTitleStyle;
				// The box is centred on the module's screen point. With loc.y = 300 on a 600-pixel
				// screen, the top is at 600 - 300 - 11 = 289 (23 / 2 is 11 in integer division),
				// and the 23-pixel box ends at 312.
				GUI.Box(new Rect(loc.x - (titleSize / 2), Screen.height - loc.y - (titleLoc / 2) , titleSize, titleLoc), title);
				//draw info text, only if near object.
				if((bool)curModule["near"]) {
					//info text
					string info = curModule["description"] + "\n\nPress M to see more infoformation " + "at www.nasa.gov. (Make sure your browser's " + "pop-up blocker is disabled.)";
					// Integer division makes the height grow in steps: a 380-character text gives
					// (380 / 38) * 14 + 50 = 190 pixels, and so does a 399-character text.
					int block = ((info.Length / 38) * 14) + 50;
					int width = 260;
					//display info block
					GUI.skin = guiBodyStyle;
					// The description box shares the title's left edge and starts titleLoc pixels
					// below the screen point. In the example above it starts at 323, which leaves
					// an 11-pixel gap under the title.
					GUI.Box(new Rect(loc.x - (titleSize / 2), Screen.height - loc.y + titleLoc, width, block), info);   	
				}
			}
		}
	}
}

public void Update() {
	// Checks the release of the button rather than the press, so one click opens pages only once.
	if(isEnabled && Input.GetButtonUp("LaunchBrowser")) {
		foreach(Hashtable curModule in index) {
			// Each module whose "near" is true opens its page, so several near modules open
			// several pages at once. Modules that are not in index are never checked.
			if((bool)curModule["near"]) {
				// In a browser-hosted player, the page is opened through the host page's
				// JavaScript window.open.
				if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
					Application.ExternalCall("window.open", curModule["website"]);	//open url to url stored in currently active module
				} else {
					// On other platforms, the system opens the address directly.
					Application.OpenURL((string)curModule["website"]);
				}
			}
		}
	}
}

/// <summary>
/// The name must be a key of map. Any other name gives null, and the assignment then throws. The
/// value must be a boxed bool, because OnGUI and Update cast it to bool.
/// </summary>
public void SetNear(object name, object isNear) {
	Hashtable obj = (Hashtable)map[name];
	obj["near"] = isNear;
}

/// <summary>
/// Follows the same rules as SetNear. The value controls whether the module's title is drawn at
/// all.
/// </summary>
public void SetFar(object name, object isFar) {
	Hashtable obj = (Hashtable)map[name];
	obj["far"] = isFar;
}
/// <summary>
/// Switching the flag also switches the trigger objects, so both must be changed together through
/// this method.
/// </summary>
public void SetIsEnabled(object b) {
	isEnabled = (bool)b;
	SetDoUpdates(b);
}

/// <summary>
/// Hides or shows the labels only. The triggers and the browser button keep working.
/// </summary>
public void ToggleDisplay() {
	display = !display;
}

/// <summary>
/// Enabling and disabling find their objects in different ways. Enabling activates the object named
/// "InformationTriggers" and all its descendants, and throws if no active object has that name.
/// Disabling turns off each active object tagged "InfoTrigger" one by one.
/// </summary>
public void SetDoUpdates(object b) {
	if((bool)b) {
		GameObject.Find("InformationTriggers").SetActiveRecursively(true);
	} else {
		GameObject[] triggers = GameObject.FindGameObjectsWithTag("InfoTrigger");
		foreach (GameObject g in triggers) {
			// This branch runs only when b is false, so every object found here is made inactive.
			g.active = (bool)b;
		}
	}
}
}
