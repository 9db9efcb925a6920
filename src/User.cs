using System;
using UnityEngine;

[System.Serializable]
public class User : MonoBehaviour { // Authentication for users.
	/// <summary>
	/// Keys for one user are that name plus a suffix starting with ".", so names containing "." are
	/// refused to keep keys from colliding.
	/// </summary>
	private object username; // Current User.
	
	public void Start() { // First method called after the app loads.
		username = PlayerPrefs.GetString(".username"); // From previous game session.
		// A nonzero ".dirty" flag left from the last session logs that user out, unless
		// StayLoggedIn cleared it.
		if(Dirty() != 0) { // Latest user didn't log out.
			LogOut(); // Sign out that user.
		}
		// Set every start, so the next launch logs out unless StayLoggedIn resets it to 0 first.
		Dirty(1); // Not signed out yet.
	}
	
	public void LogOut() { // Logs the user out.
		PlayerPrefs.SetString(".username", ""); // No current user in PlayerPrefs.
		username = ""; // No current user.
	}
	
	public bool LoggedIn() { // Checks to see if the user has logged in.
		// A null username counts as logged in, since only the empty string means no user.
		return !object.Equals(username, ""); // Logged in if there is a user.
	}
	
	public object Username() { // Current user.
		return username;
	}
	
	public bool UsernameExists(object n) { // Check if a specified user already exists on this system.
		// The bare name is the marker key for a known user; its stored value is the empty string.
		// A name with a dot is another key, never a user.
		return !((string)n).Contains(".") && PlayerPrefs.HasKey((string)n);
	}
	
	public void Authenticate(object n) { // Attempt to login.
		if(UsernameExists(n)) { // If the user is already known to the system.
			PlayerPrefs.SetString(".username", (string)n); // The current user is this guy.
			username = n; // So let's assign the variable.
		} else if(!((string)n).Contains(".") && !object.Equals(n, "")) { // Verify that the user name doesn't have any weird characters, and isn't empty.
			PlayerPrefs.SetString((string)n, ""); // Record that they're in the system.
			PlayerPrefs.SetString(".username", (string)n); // And they're the current user.
			username = n; // Again, store it in a local variable.
			PlayerPrefs.SetInt(n + ".timeInSpace", 0); // How many seconds they've spent walking.
			PlayerPrefs.SetInt(n + ".EVAsCompleted", 0); // How many spacewalks they have done.
			// Kept equal to the sum of the four best scores; UpdateStats recomputes it after each
			// new best.
			PlayerPrefs.SetInt(n + ".totalScore", 0); // Based on the sum of the next four.
			PlayerPrefs.SetInt(n + ".EVA1Score", 0); // How many points they got in spacewalk 1.
			PlayerPrefs.SetInt(n + ".EVA2Score", 0); // How many points they got in spacewalk 2.
			PlayerPrefs.SetInt(n + ".EVA3Score", 0); // How many points they got in spacewalk 3.
			PlayerPrefs.SetInt(n + ".EVA4Score", 0); // How many points they got in spacewalk 4.
			PlayerPrefs.SetInt(n + ".EVA1Complete", 0); // Did they get through the entire thing.
			PlayerPrefs.SetInt(n + ".EVA2Complete", 0); // Stored as zero or one.
			PlayerPrefs.SetInt(n + ".EVA3Complete", 0); // False is zero. 
			PlayerPrefs.SetInt(n + ".EVA4Complete", 0); // True is non-zero.
			PlayerPrefs.SetFloat(n + ".mouseSensitivity", 10f); // User defined movement response.
			PlayerPrefs.SetInt(n + ".closedCaptions", 0); // Whether they want closed captioning text.
			PlayerPrefs.SetInt(n + ".moduleInfo", 1); // Whether the module info pop ups should appear.
			PlayerPrefs.SetInt(n + ".quickHelp", 1); // Show informative pop ups to help them out.
			PlayerPrefs.SetInt(n + ".goodGraphics", 0); // Using good graphics.
		} else { // Someone accidentally tried to break the system.
			// A refused name also clears any user who was logged in before.
			username = ""; // Logged in as no one.
			Debug.Log("INVALID USERNAME - MUST NOT CONATAIN .");
		}
	}
	
	public float GetMouseSensitivity() { // Sensitivity is joined with the username.
		// With no user logged in, this reads the key ".mouseSensitivity" shared by no profile,
		// which gives the default 0.
		return PlayerPrefs.GetFloat(username + ".mouseSensitivity");
	}
	
	public void SetMouseSensitivity(float f) { // Revise sensitivity value.
		PlayerPrefs.SetFloat(username + ".mouseSensitivity", f); // New value.
	}
	
	public bool GetClosedCaptions() { // Current closed caption value.
		return PlayerPrefs.GetInt(username + ".closedCaptions") != 0;
	}
	
	public void SetClosedCaptions(bool b) { // Changes whether we do closed captioning.
		if(b) { // True
			PlayerPrefs.SetInt(username + ".closedCaptions", 1); // Store a 1 for this guy.
		} else { // False
			PlayerPrefs.SetInt(username + ".closedCaptions", 0); // Store a 0 for this guy.
		}
	}
	
	public bool GetModuleInfo() { // Current module info value.
		return PlayerPrefs.GetInt(username + ".moduleInfo") != 0;
	}
	
	public void SetModuleInfo(bool b) { // Changes whether we do module info.
		if(b) { // True
			PlayerPrefs.SetInt(username + ".moduleInfo", 1); // Store a 1 for this guy.
		} else { // False
			PlayerPrefs.SetInt(username + ".moduleInfo", 0); // Store a 0 for this guy.
		}
	}
	
	public bool GetQuickHelp() { // Current quick help value.
		return PlayerPrefs.GetInt(username + ".quickHelp") != 0;
	}
	
	public void SetQuickHelp(bool b) { // Changes whether we do quick help.
		if(b) { // True
			PlayerPrefs.SetInt(username + ".quickHelp", 1); // Store a 1 for this guy.
		} else { // False
			PlayerPrefs.SetInt(username + ".quickHelp", 0); // Store a 0 for this guy.
		}
	}
	
	public void SetGoodGraphics(bool b) { // Changes whether we use the good graphics mode.
		if(b) { // True
			PlayerPrefs.SetInt(username + ".goodGraphics", 1); // Store a 1 for this guy.
		} else { // False
			PlayerPrefs.SetInt(username + ".goodGraphics", 0); // Store a 0 for this guy.
		}
	}

	public bool GetGoodGraphics() { // Value indicating whether the user wants a better visual experience.
		return PlayerPrefs.GetInt(username + ".goodGraphics") != 0;
	}
	
	public void UpdateStats(object time, object EVANumber, object EVAScore, object completed) { // Updates the stats for the given user.
		// Another user went through the training, and would like to be recorded.
		int timeInSpace = PlayerPrefs.GetInt(username + ".timeInSpace"); // Currently stored value.
		// Time is in seconds and rounded to a whole number; for example 120 stored plus 45.6 gives
		// 166.
		timeInSpace = Convert.ToInt32(timeInSpace + Convert.ToDouble(time)); // Plus what they did this time.
		PlayerPrefs.SetInt(username + ".timeInSpace", timeInSpace); // Record to the history.
		// A score of zero or less changes no stats except time in space.
		if(Convert.ToDouble(EVAScore) > 0) { // This result is worth listing.
			// Counts every run with a positive score, finished or not, so it is really attempts.
			int EVAs = PlayerPrefs.GetInt(username + ".EVAsCompleted"); // How many spacewalks.
			EVAs++; // Did one more.
			PlayerPrefs.SetInt(username + ".EVAsCompleted", EVAs); // Store the bigger number.
			
			// EVANumber is joined into the key, so it should be 1 to 4 for the total below to
			// include it.
			int oldScore = PlayerPrefs.GetInt(username + ".EVA" + EVANumber + "Score"); // Previous high score.
			if(Convert.ToDouble(EVAScore) > oldScore) { // User achieved a new high score.
				// A fractional score is rounded here, while the compare above used the unrounded
				// value.
				PlayerPrefs.SetInt(username + ".EVA" + EVANumber + "Score", Convert.ToInt32(EVAScore)); // Update high score.
				int total = 0; // Tracking for the total.
				for(int n=1; n<=4; n++) { // The stored values for each spacewalk.
					total += PlayerPrefs.GetInt(username + ".EVA" + n + "Score"); // Sum them all together.
				}
				PlayerPrefs.SetInt(username + ".totalScore", total); // Write it down.
			}
			// Only set when the score is positive; never set back to 0 here.
			if(Convert.ToBoolean(completed)) PlayerPrefs.SetInt(username + ".EVA" + EVANumber + "Complete", 1); // Mark the spacewalk complete.
		}
	}
	
	public string PrintStats() { // Creates the string that represents this guy's career history.
		int totalScore = PlayerPrefs.GetInt(username + ".totalScore"); // Summation of high scores for each spacewalk.
		int EVAsCompleted = PlayerPrefs.GetInt(username + ".EVAsCompleted"); // How many spacewalks started.
		// Seconds shown as hours with up to two decimals; for example 5400 gives "1.5".
		string timeInSpace = (PlayerPrefs.GetInt(username + ".timeInSpace") / 3600f).ToString("0.##"); // Total time in virtual space.
		int EVA1Score = PlayerPrefs.GetInt(username + ".EVA1Score"); // Spacewalk score for EVA 1.
		int EVA2Score = PlayerPrefs.GetInt(username + ".EVA2Score"); // Spacewalk score for EVA 2.
		int EVA3Score = PlayerPrefs.GetInt(username + ".EVA3Score"); // Spacewalk score for EVA 3.
		int EVA4Score = PlayerPrefs.GetInt(username + ".EVA4Score"); // Spacewalk score for EVA 4.
		string EVA1Complete = "No"; // Presume they didn't finish it.
		string EVA2Complete = "No"; // Ditto.
		string EVA3Complete = "No"; // Same.
		string EVA4Complete = "No"; // Same.
		if(PlayerPrefs.GetInt(username + ".EVA1Complete") != 0) EVA1Complete = "Yes"; // They finished it.
		if(PlayerPrefs.GetInt(username + ".EVA2Complete") != 0) EVA2Complete = "Yes"; // Same resolution.
		if(PlayerPrefs.GetInt(username + ".EVA3Complete") != 0) EVA3Complete = "Yes"; // Same resolution.
		if(PlayerPrefs.GetInt(username + ".EVA4Complete") != 0) EVA4Complete = "Yes"; // Same resolution.
		string output = "Career Statistics\n\n\tTotal Score: " + totalScore + "\n\tSpacewalks Attempted: " + EVAsCompleted + "\n\tTime Spent in Space: " + timeInSpace + " hrs"; // Overall summary.
		output += "\n\nSpacewalk 1\n\n\tCompleted: " + EVA1Complete + "\n\tBest Score: " + EVA1Score; // Print off the first one.
		output += "\n\nSpacewalk 2\n\n\tCompleted: " + EVA2Complete + "\n\tBest Score: " + EVA2Score; // Then the second.
		output += "\n\nSpacewalk 3\n\n\tCompleted: " + EVA3Complete + "\n\tBest Score: " + EVA3Score; // Then the third.
		output += "\n\nSpacewalk 4\n\n\tCompleted: " + EVA4Complete + "\n\tBest Score: " + EVA4Score; // Then the fourth.
		return output;
	}
	
	private int Dirty() { // Unresolved login exists.
		return PlayerPrefs.GetInt(".dirty");
	}
	
	private void Dirty(object i) { // Set dirty status to something.
		// Any value Convert.ToInt32 accepts; Start passes 1.
		PlayerPrefs.SetInt(".dirty", Convert.ToInt32(i));
	}
	
	public void StayLoggedIn() { // Override the resolution that the user has logged out.
		// Clears the flag Start set, so the next launch keeps this user logged in.
		PlayerPrefs.SetInt(".dirty", 0); // No resolution needed.
	}
}
