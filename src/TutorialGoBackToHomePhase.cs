using UnityEngine;
using System.Collections;

public class TutorialGoBackToHomePhase : MonoBehaviour, IState, ITutorialPhase {

	static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");

	public int order { get { return 30; } }

	TutorialDialog _dialog;

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }
	static TutorialArrow tutorialArrow{ get{ return TutorialArrow.finder.cached; } }
	ICountableItemsData countableItemsData{ get{ return DataFinder.Cached<ICountableItemsData>(); } }

	public void OnEnter(Hashtable parameters)
	{
		if(screenManager.stateManager.currentStateName != "Field"){
			screenManager.GoTo("Field");
		}

		screenManager.stateManager.stateChanged += OnScreenChanged;

		_dialog = DialogManager.finder.cached.
			ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_GO_BACK_TO_CAGE";
	}

	public void OnExit()
	{
		screenManager.stateManager.stateChanged -= OnScreenChanged;

		if(_backButton.Cached()){
			_backButton.cached.Unlock();
		}

		if(_dialog){
			_dialog.dialog.Close();
		}
	}

	void Update()
	{
		// Below 30 wool the back button stays locked and the arrow circles the field.
		if(NyankoCountableItems.Wool(countableItemsData).count < 30){
			_backButton.cached.Lock();
			var phi = -90f * Mathf.PI * 2 * Time.time / 360f;
			tutorialArrow.ShowWithSnap(
				"Field", new Vector3(Mathf.Cos(phi) * 300f, Mathf.Sin(phi) * 300f, 0f)
			);
		}else{
			_backButton.cached.Unlock();
			tutorialArrow.ShowWithSnap("FieldBackButton");
		}
	}

	void OnScreenChanged(object sender, StateChangedEventArgs e)
	{
		if(e.to == "Home"){
			(sender as StateManager).stateChanged -= OnScreenChanged;
			TutorialManager.finder.cached.
				GoToPhase(40);
		}

	}

}
