/*
 * On press, selects launcher id-1 through the selectLauncher manager, so ids start at 1.
 */
using UnityEngine;

public class launcherSelect : MonoBehaviour {
	launcherSelectionManager	lsm;
	public int					id;
	
	void Start () {
		lsm	=	GameObject.Find("selectLauncher").GetComponent<launcherSelectionManager>();
	}
	
	void OnPress(bool pressed){
		if(pressed){
			
			lsm.SelectLauncher(id-1);
			
		}
	}
}
