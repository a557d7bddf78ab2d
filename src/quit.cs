/*
 * Handles the quit dialog's answers: yes restores the system sleep timeout and exits, no closes
 * the dialog and reapplies the sound setting.
 */
using UnityEngine;

public class quit : MonoBehaviour {
	public StartScript startScript;

	void YesBtn_Click ()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.Quit ();
	}

	void NoBtn_Click ()
	{
		startScript.ToggleQuit ();
		
		if(!StartScript.Dearsound ){
			print("muting");
			AudioListener.volume=0;
		}
		else{
			print("unmuting");
			AudioListener.volume=1;}
	}
	
}
