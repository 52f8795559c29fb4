using UnityEngine;
using System;

/// <summary>
/// Shows the deity for a fever: it rises, begins setting after 10 s, and bobs meanwhile.
/// </summary>
public class SheepGod : MonoBehaviour {

	public FeverManager feverManager;
	public GameObject root;
	public TweenPosition rising;
	public TweenPosition setting;
	public UISprite sheepSprite;
	public StateManager sunshine;

	EventScheduler _scheduler;
	CountUpTimer _timer = new CountUpTimer();

	void Awake()
	{
		_scheduler = gameObject.AddComponent<EventScheduler>();
		feverManager.feverStarted += OnFeverStart;
		feverManager.feverFinished += OnFeverFinished;
	}

	void Update()
	{
		// Frames swap every 0.36 s, one full cycle per 0.72 s.
		if(_timer.elapsed % 0.72f <= 0.36f){
			sheepSprite.spriteName = "SheepGod_1";
		}else{
			sheepSprite.spriteName = "SheepGod_2";
		}
		sheepSprite.MakePixelPerfect();
		// The bob shares the 0.72 s period; amplitude is 80 * 0.1 = 8 units.
		var phi = -Mathf.PI * 2 * _timer.elapsed / 0.72f;
		sheepSprite.transform.localPosition = new Vector3(0, 80 * (0.1f * Mathf.Sin(phi)), 0f);

		// Above y 390 the sunshine is drawn in front, below it behind.
		if(transform.localPosition.y >= 390f){
			sunshine.ChangeState("Front");
		}else{
			sunshine.ChangeState("Back");
		}
	}

	void OnFeverStart(object sender, EventArgs e)
	{
		root.SetActive(true);
		rising.ResetToBeginning();
		rising.PlayForward();

		_scheduler.ScheduleEvent(
			()=>{
				setting.ResetToBeginning();
				setting.PlayForward();
			}, 10f
		);

		// Restarting keeps the animation phase aligned with each fever start.
		_timer.Restart();
	}

	void OnFeverFinished(object sender, EventArgs e)
	{
		root.SetActive(false);
		// Cancelling keeps a finished fever from starting a late setting tween.
		_scheduler.CancelAllEvents();
	}

}
