using UnityEngine;
using System.Collections;

public class TutorialFeverPhase : MonoBehaviour, IState, ITutorialPhase {

	public int order { get { return 25; } }

	static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");

	int _initialBoosters;
	TutorialDialog _dialog;

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }
	static TutorialArrow tutorialArrow{ get{ return TutorialArrow.finder.cached; } }
	ICountableItemsData countableItemsData{ get{ return DataFinder.Cached<ICountableItemsData>(); } }

	public void OnEnter(Hashtable parameters)
	{
		if(screenManager.stateManager.currentStateName != "Field"){
			screenManager.GoTo("Field");
		}

		var boosters = countableItemsData.Booster();
		// Grants one booster if there are none so the fever can be started.
		if(boosters.count <= 0){
			boosters.Acquire(1);
		}

		// Recorded so Update can tell when a booster has been spent.
		_initialBoosters = boosters.count;
		_backButton.cached.Lock();

		FeverManager.finder.cached.feverFinished += OnFeverFinished;

		_dialog = DialogManager.finder.cached.
			ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_FEVER";
	}

	public void OnExit()
	{
		// Looked up with Cached() and null-checked since the objects may already be gone on exit.
		var feverManager = FeverManager.finder.Cached();
		if(feverManager){
			feverManager.feverFinished -= OnFeverFinished;
		}

		var backButton = _backButton.Cached();
		if(backButton){
			backButton.Unlock();
		}

		if(_dialog){
			_dialog.dialog.Close();
		}
	}

	void Update()
	{
		// Boosterボタンのハイライト表示
		if(screenManager.stateManager.currentStateName == "Field" &&
			!FeverManager.finder.cached.isRunning &&
			countableItemsData.
				Booster().
				count >= _initialBoosters){
			tutorialArrow.ShowWithSnap("FlowerFoodButton");
		// フィーバー実行中
		}else if( screenManager.stateManager.currentStateName == "Field" &&
			FeverManager.finder.cached.isRunning){
			// The arrow circles the field at radius 300, one turn every 4 seconds.
			var phi = -90f * Mathf.PI * 2 * Time.time / 360f;
			tutorialArrow.ShowWithSnap(
				"Field", new Vector3(Mathf.Cos(phi) * 300f, Mathf.Sin(phi) * 300f, 0f)
			);
		}else{
			tutorialArrow.Hide();
		}
	}

	void OnFeverFinished(object sender, System.EventArgs e)
	{
		// Unsubscribed here as well so one fever end advances only once.
		FeverManager.finder.cached.feverFinished -= OnFeverFinished;
		TutorialManager.finder.cached.
			GoToPhase(30);
	}

}
