using UnityEngine;
using System.Collections;

public class TutorialCheckLoginBonusPhase : MonoBehaviour, IState, ITutorialPhase {

	public int order { get { return 90; } }

	EventScheduler _scheduler;

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }

	public void OnEnter(Hashtable parameters)
	{
		if(screenManager.stateManager.currentStateName != "Home"){
			screenManager.GoTo("Home");
		}
		LoginBonusManager.finder.cached.CheckLoginBonus();
		// This scheduler counts frames, so 1 here means one frame after the bonus check, not one
		// second.
		_scheduler.ScheduleEvent(
			()=>{
				// Moves on to phase 100, the completion phase.
				TutorialManager.finder.cached.GoToPhase(100);
			}, 1f
		);
	}

	public void OnExit()
	{
	}

	void Awake()
	{
		_scheduler = gameObject.AddComponent<EventScheduler>();
		_scheduler.time = ()=>Time.frameCount;
	}

}
