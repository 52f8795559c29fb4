using UnityEngine;
using System.Collections;

/// <summary>
/// Turns on random walking with the naked animations.
/// </summary>
public class SheepNakedState : MonoBehaviour, IState {

	FieldItem _item;
	SheepRandomWalker _randomWalker;

	public void OnEnter(Hashtable parameters)
	{
		_item.animator.PlayAnimation("Naked", false);
		_randomWalker.idleAnimationName = "Naked";
		_randomWalker.walkAnimationName = "NakedWalk";
		_randomWalker.RestartTimer();
		_randomWalker.enabled = true;
	}

	public void OnExit()
	{
		// Stop before disabling so a later enable starts from idle rather than mid-walk.
		_randomWalker.Stop();
		_randomWalker.enabled = false;
	}

	void Awake()
	{
		_item = GetComponentInParent<FieldItem>();
		_randomWalker = _item.GetComponent<SheepRandomWalker>();
	}

}
