using UnityEngine;
using System.Collections;

public class TutorialEvolutionPhase : MonoBehaviour, IState, ITutorialPhase {

	public int order { get { return 60; } }

	EventScheduler _scheduler;
	TutorialDialog _dialog;

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }
	static TutorialArrow tutorialArrow{ get{ return TutorialArrow.finder.cached; } }
	static LevelUpDialogManager levelUpDialogManager { get { return LevelUpDialogManager.finder.cached; } }
	static ICageItemsData cageItemsData{ get{ return DataFinder.Cached<ICageItemsData>(); } }
	static ICountableItemsData countableItemsData{ get{ return DataFinder.Cached<ICountableItemsData>(); } }

	public void OnEnter(Hashtable parameters)
	{
		if(screenManager.stateManager.currentStateName != "Home"){
			screenManager.GoTo("Home");
		}

		// Sets the ball to "R1" and saves before the explanation starts.
		NyankoCageItems.Ball(cageItemsData).
			current = "R1";

		SaveManager.finder.cached.Save();

		// 一時的にボタンをロックする
		TutorialHelper.fieldButton.cached.ChangeState("Locked");
		TutorialHelper.shopButton.cached.ChangeState("Locked");
		TutorialHelper.collectionButton.cached.ChangeState("Locked");

		_dialog = DialogManager.finder.cached.
			ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_EVOLUTION";

		// ホーム画面に戻るのを監視し、2回目説明のダイアログを表示する
		ScreenManager.finder.cached.stateManager.stateChanged +=
			OnScreenChanged;
	}

	public void OnExit()
	{
		// ボタンロックを解除する
		ScreenManager.finder.cached.stateManager.stateChanged -=
			OnScreenChanged;
		TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
		TutorialHelper.shopButton.cached.ChangeState("Unlocked");
		TutorialHelper.collectionButton.cached.ChangeState("Unlocked");

		_scheduler.CancelAllEvents();

		if(_dialog){
			_dialog.dialog.Close();
		}
	}

	void Awake()
	{
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}

	void Update()
	{
		// The arrow points at the ball while on Home until the character is "Afro".
		if(screenManager.stateManager.currentStateName == "Home" &&
			DataFinder.Cached<ICharacterData>().current != "Afro"){
			tutorialArrow.ShowWithSnap("Ball", Vector3.up * 150f);
		}else{
			tutorialArrow.Hide();
		}
	}

	// ホーム画面に戻るのを監視し、2回目説明のダイアログを表示する
	void OnScreenChanged(object sender, StateChangedEventArgs e)
	{
		// Only a return from the character detail screen triggers the second dialog.
		if(e.from == "CharacterDetail" && e.to == "Home"){
			ShowSecondDialog();
		}
	}

	void ShowSecondDialog()
	{
		_dialog = DialogManager.finder.cached.
			ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_EVOLUTION2";
		// Closing the second dialog advances to phase 90.
		_dialog.dialog.closed += (sender, e)=>
			TutorialManager.finder.cached.GoToPhase(90);
	}

}
