using UnityEngine;
using System.Collections;

public class Tower : MonoBehaviour {

	public static readonly ComponentFinderWithTag<Tower> finder = new ComponentFinderWithTag<Tower>("Tower");

	public Transform[] floorPoints;
	public Squasher squasher;

	static Character character{ get{ return Character.finder.cached; } }

	void OnTowerClick(TowerCollider towerCollider)
	{
		// Taps are ignored while a jump is in progress.
		if(character.ai.stateManager.currentStateName == "Jump"){
			return;
		}

		// No jump is requested when the character is already on the tapped floor.
		if(character.GetComponent<CharacterFloorLocation>().current != towerCollider.floorNumber){
			character.ai.stateManager.ChangeState(
				"Jump",
				new Hashtable{
					{"targetFloor", towerCollider.floorNumber}
				}
			);
		}
	}

	void OnPress(bool pressed)
	{
		if(pressed){
			squasher.Squash(0.1f);
		}else{
			squasher.Unsquash(0.5f);
		}
	}

}
