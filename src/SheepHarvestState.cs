using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Plays the shearing: squash, three wool drops, then a switch to Naked.
/// </summary>
public class SheepHarvestState : MonoBehaviour, IState {

	FieldItem _item;
	EventScheduler _scheduler;

	public void OnEnter(Hashtable parameters)
	{
		// Cleared at once so the sheep counts as sheared even if the state is left early.
		_item.status.harvestable = false;
		_item.animator.PlayAnimation("Woolly", false);
		var squasher = _item.GetComponentInChildren<Squasher>();

		_scheduler.ScheduleEvent(
			()=>{
				squasher.Squash(0.1f);
			}, 0f
		);

		_scheduler.ScheduleEvent(
			()=>{
				squasher.Unsquash(0.5f);
				CreateWool(_item.transform.Find("Wool Locator 1").position);
				// The sound object is destroyed once its clip has finished playing.
				var sound = UnityEngine.Object.Instantiate(Resources.Load("SE/Harvest Sound", typeof(GameObject))) as GameObject;
				UnityEngine.Object.Destroy(sound, sound.audio.clip.length);
			}, 0.15f
		);

		_scheduler.ScheduleEvent(
			()=>{
				CreateWool(_item.transform.Find("Wool Locator 2").position);
			}, 0.25f
		);

		_scheduler.ScheduleEvent(
			()=>{
				CreateWool(_item.transform.Find("Wool Locator 3").position);
			}, 0.35f
		);

		_scheduler.ScheduleEvent(
			()=>{
				// Scheduled at the same 0.35 s as the last wool; it is listed after it, so the
				// third wool is expected to spawn first.
				_item.stateManager.ChangeState("Naked");
			}, 0.35f
		);
	}

	public void OnExit()
	{
		// Pending drops are cancelled so a left state spawns no more wool.
		_scheduler.CancelAllEvents();
	}

	void Awake()
	{
		_item = GetComponentInParent<FieldItem>();
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}

	void CreateWool(Vector3 position)
	{
		var wool = UnityEngine.Object.Instantiate(Resources.Load("Nyanko App/Wools/Small", typeof(GameObject))) as GameObject;
		// Wool is parented to the Field screen so it outlives the sheep's own hierarchy.
		wool.transform.parent = ScreenManager.finder.cached.GetState("Field").screen.transform;
		wool.transform.position = position;
		wool.transform.localScale = Vector3.one;
	}

}
