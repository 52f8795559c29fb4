using UnityEngine;

/// <summary>
/// Picks the starting state from the saved harvestable flag.
/// </summary>
public class Sheep : MonoBehaviour {

	public StateManager stateManager;
	public FieldItem item;

	void Start()
	{
		if(item.status.harvestable){
			stateManager.ChangeState("Woolly");
		}else{
			stateManager.ChangeState("Naked");
		}
	}

}
