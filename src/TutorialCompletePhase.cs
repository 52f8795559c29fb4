using UnityEngine;
using System.Collections;

public class TutorialCompletePhase : MonoBehaviour, IState, ITutorialPhase {

	public int order { get { return 100; } }

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }

	public void OnEnter(Hashtable parameters)
	{
		// The final phase only makes sure the player ends on Home.
		if(screenManager.stateManager.currentStateName != "Home"){
			screenManager.GoTo("Home");
		}
	}

	public void OnExit()
	{
	}

}
