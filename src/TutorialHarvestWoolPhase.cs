using UnityEngine;
using System.Collections;

public class TutorialHarvestWoolPhase : MonoBehaviour, IState, ITutorialPhase {

	static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");

	public int order { get { return 20; } }

	TutorialDialog _dialog;

	static ScreenManager screenManager{ get{ return ScreenManager.finder.cached; } }
	static TutorialArrow tutorialArrow{ get{ return TutorialArrow.finder.cached; } }
	ICountableItemsData countableItemsData{ get{ return DataFinder.Cached<ICountableItemsData>(); } }

	public void OnEnter(Hashtable parameters)
	{
		if(screenManager.stateManager.currentStateName != "Field"){
			screenManager.GoTo("Field");
		}

		_backButton.cached.Lock();

		_dialog = DialogManager.finder.cached.
			ShowDialog<TutorialDialog>();
		_dialog.message.key = "TUTORIAL_HARVEST_WOOL";
	}

	public void OnExit()
	{
		if(_backButton.Cached()){
			_backButton.cached.Unlock();
		}

		if(_dialog){
			_dialog.dialog.Close();
		}
	}

	void Update()
	{
		// Leaving the field or reaching 15 wool advances to phase 25; this check runs every frame.
		if(screenManager.stateManager.currentStateName == "Field" &&
			NyankoCountableItems.Wool(countableItemsData).count < 15){
			var phi = -90f * Mathf.PI * 2 * Time.time / 360f;
			tutorialArrow.ShowWithSnap(
				"Field", new Vector3(Mathf.Cos(phi) * 300f, Mathf.Sin(phi) * 300f, 0f)
			);
		}else{
			tutorialArrow.Hide();
			TutorialManager.finder.cached.
				GoToPhase(25);
		}
	}

}
