using UnityEngine;
using System.Collections;

public class SheepWoollyState : MonoBehaviour, IState {

	FieldItem _item;
	SheepRandomWalker _randomWalker;
	EventScheduler _scheduler;

	/// <summary>
	/// Enabling the collider makes a woolly sheep touchable; OnExit disables it again.
	/// </summary>
	public void OnEnter(Hashtable parameters)
	{
		_item.sprite.GetComponent<Collider>().enabled = true;
		_item.animator.PlayAnimation("Woolly", false);
		var squasher = _item.GetComponentInChildren<Squasher>();
		// Squash, then unsquash 0.15 s later, gives a bounce on entry.
		squasher.Squash(0.1f);

		_scheduler.ScheduleEvent(
			()=>{
				squasher.Unsquash(0.5f);
			}, 0.15f
		);

		_randomWalker.idleAnimationName = "Woolly";
		_randomWalker.walkAnimationName = "WoollyWalk";
		_randomWalker.RestartTimer();
		_randomWalker.enabled = true;
	}

	public void OnExit()
	{
		// Pending unsquash is cancelled and the collider disabled, so a sheep not in this state
		// cannot be touched.
		_randomWalker.Stop();
		_randomWalker.enabled = false;
		_scheduler.CancelAllEvents();
		_item.sprite.GetComponent<Collider>().enabled = false;
	}

	void Awake()
	{
		_item = GetComponentInParent<FieldItem>();
		_randomWalker = _item.GetComponent<SheepRandomWalker>();
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}

}
