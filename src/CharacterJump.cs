/*
 * Moves a character along a parabolic arc to a target. JumpTo stores the target and plays the jump
 * animation; Update waits for the sprite frame ending "Jump1_3", builds the curve and schedules a
 * 0.4-second tween whose updates place the character on it. Completion clears the target and runs
 * the callback; Abort cancels the schedule and tween and shows idle.
 */
using UnityEngine;
using System.Collections;
using System;

public class CharacterJump : MonoBehaviour
{
	private Character _character;
	private EventScheduler _scheduler;
	
	private Vector3? _targetPosition;
	private Action _onFinished;
	
	private bool _jumping;
	/// <summary>
	/// True from JumpTo until completion or Abort, including the wait for the launch frame.
	/// </summary>
	public bool isJumping { get { return _targetPosition.HasValue; } }
	
	private ParabolicCurve _curve;
	
	public void JumpTo(Vector3 targetPosition, Action onFinished = null)
	{
		// Calls during a jump are ignored, keeping the first target and callback.
		if (_targetPosition.HasValue)
			return;
	
		_targetPosition = targetPosition;
		_onFinished = onFinished;
		
		_character.animator.PlayAnimation("Jump");
	}
	
	public void Abort()
	{
		_scheduler.CancelAllEvents();
		iTween.StopByName(gameObject, "jump");
		_character.animator.PlayAnimation("Idle");
		_targetPosition = null;
		_jumping = false;
	}
	
	private void Awake()
	{
		_character = GetComponent<Character>();
		_scheduler = gameObject.AddComponent<EventScheduler>();
		_scheduler.time = () => { return Time.frameCount; };
	}
	
	private void Update()
	{
		// _jumping stops the curve and tween being rebuilt while the launch frame stays on screen.
		if (_targetPosition.HasValue && !_jumping && _character.animator.spriteAnimator.Sprite.spriteName.EndsWith("Jump1_3"))
		{
			_curve = new ParabolicCurve(_character.transform.position, _targetPosition.Value, 0.2f);
			
			iTween.StopByName(gameObject, "jump");
			
			_scheduler.ScheduleEvent(() =>
			{
				iTween.ValueTo(
					gameObject,
					new Hashtable () {
						{ "name", "jump" },
						{ "from", 0f },
						{ "to", 1f },
						{ "time", 0.4f },
						{ "easetype", iTween.EaseType.easeOutQuad },
						{ "onupdate", "OnJumpTweenUpdate" },
						{ "oncomplete", "OnJumpTweenComplete" }
					}
				);
			}, 1);
			
			_jumping = true;
		}
	}

	void OnJumpTweenUpdate(float t)
	{
		_character.transform.position = _curve.Evaluate(t);
	}
	
	void OnJumpTweenComplete()
	{
		// Cleared before the callback, so the callback can start another jump.
		_targetPosition = null;
		_jumping = false;
		if (_onFinished != null)
			_onFinished();
	}
}
