using UnityEngine;
using System;

/// <summary>
/// Idles for a random time, then walks slowly toward a point jittered around the parent's position.
/// </summary>
public class SheepRandomWalker : MonoBehaviour {

	public FieldItem item;
	public string idleAnimationName;
	public string walkAnimationName;

	CountDownTimer _timer = new CountDownTimer();
	Nullable<Vector3> _targetPoint;

	public void RestartTimer()
	{
		// Idle time is drawn from 1 to 10 seconds.
		_timer.Restart(UnityEngine.Random.Range(1f, 10f));
	}

	public void Stop()
	{
		// Clearing the target returns the walker to idle, so a later restart begins by waiting.
		_timer.Reset();
		_targetPoint = null;
	}

	void Update()
	{
		if(!_targetPoint.HasValue){
			if(_timer.isZero){
				_targetPoint = item.transform.parent.position +
					new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.05f, 0.05f), 0f);
				item.animator.PlayAnimation(walkAnimationName, true);
				var vector = _targetPoint.Value - item.transform.position;
				// The sprite is mirrored to face the walk direction: scale x is 1 for left or
				// straight, -1 for right.
				if(vector.x <= 0){
					item.transform.localScale = Vector3Replace.ReplaceX(item.transform.localScale, 1f);
				}else{
					item.transform.localScale = Vector3Replace.ReplaceX(item.transform.localScale, -1f);
				}
			}
		}else{
			var vector = _targetPoint.Value - item.transform.position;
			// Arrival when within 0.01 units (0.0001 squared), which avoids overshooting back and
			// forth.
			if(vector.sqrMagnitude <= 0.0001f){
				_targetPoint = null;
				item.animator.PlayAnimation(idleAnimationName, false);
				RestartTimer();
			}else{
				// Moves 0.04 units per second, framerate independent.
				item.transform.position += vector.normalized * 0.04f * Time.deltaTime;
			}
		}
	}

}
