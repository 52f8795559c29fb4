using UnityEngine;

public class SheepStatus : FieldItemStatus {

	public SheepState state;

	public override bool harvestable {
		get {
			// Only a woolly sheep is harvestable; setting false makes it Naked.
			return state == SheepState.Woolly;
		}
		set {
			state = value ? SheepState.Woolly : SheepState.Naked;
		}
	}

	public override bool replaceableWithNewOne {
		get {
			// Only a naked sheep may be replaced by a new item.
			return state == SheepState.Naked;
		}
	}

}
