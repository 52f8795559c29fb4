using UnityEngine;

public class TowerCollider : MonoBehaviour {

	public Tower tower;
	public int floorNumber;

	void OnPress(bool pressed)
	{
		// Acts on release, not press.
		if(!pressed){
			tower.SendMessage("OnTowerClick", this);
			var touchEffect = Instantiate(Resources.Load("Touch Effect")) as GameObject;
			touchEffect.transform.parent = UIRoot.list[0].transform;
			touchEffect.transform.position = transform.position;
			touchEffect.transform.localScale = Vector3.one;
			// The effect lives for the length of its sound.
			Destroy(touchEffect, touchEffect.audio.clip.length);
		}
	}

}
