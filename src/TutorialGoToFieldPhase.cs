using UnityEngine;
using System.Collections;

public class TutorialGoToFieldPhase : MonoBehaviour, IState, ITutorialPhase {

	public int order { get { return 10; } }

	TutorialDialog _dialog;

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }
	static TutorialArrow tutorialArrow{ get{ return TutorialArrow.finder.cached; } }

	public void OnEnter(Hashtable parameters)
	{
		if(screenManager.stateManager.currentStateName != "Home"){
			screenManager.GoTo("Home");
		}

		var money = DataFinder.Cached<ICountableItemsData>().Money();
		// Tops money up to at least 100; more is left alone.
		if(money.count < 100){
			money.Acquire(100 - money.count);
		}
		SaveManager.finder.cached.Save();

		TutorialHelper.shopButton.cached.
			ChangeState("Locked");

		TutorialHelper.collectionButton.cached.
			ChangeState("Locked");

		// The ball is locked with this phase as owner, and only the same owner unlocks it in
		// OnExit.
		Ball.finder.cached.
			touchLocker.
			Lock(this);

		_dialog = DialogManager.finder.cached.
			ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_GO_TO_FIELD";

		screenManager.stateManager.stateChanged += OnScreenChanged;
	}

	public void OnExit()
	{
		var ball = Ball.finder.Cached();
		if(ball){
			ball.
				touchLocker.
				Unlock(this);
		}

		screenManager.stateManager.stateChanged -= OnScreenChanged;

		TutorialHelper.shopButton.cached.
			ChangeState("Unlocked");

		TutorialHelper.collectionButton.cached.
			ChangeState("Unlocked");

		if(_dialog){
			_dialog.dialog.Close();
		}
	}

	void Update()
	{
		if(screenManager.stateManager.currentStateName == "Home"){
			tutorialArrow.ShowWithSnap("FieldButton");
		}else{
			tutorialArrow.Hide();
		}
	}

	void OnScreenChanged(object sender, StateChangedEventArgs e)
	{
		// Reaching the Field screen advances to phase 20.
		if(e.to == "Field"){
			(sender as StateManager).stateChanged -= OnScreenChanged;
			TutorialManager.finder.cached.
				GoToPhase(20);
		}
	}

}
