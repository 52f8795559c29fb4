using UnityEngine;
using DebugGUI;

public static class NyankoHomeDebugGUIProvider {

	public static DebugGUI.Control GetControl()
	{
		var panel = new DebugGUI.Panel();

		panel.controls.Add(
			new DebugGUI.Button(
				"汚す",
				()=>{
					var funData = DataFinder.Cached<IFunData>();
					// The count is capped at 3; pressing again at 3 only saves and refreshes.
					if(funData.funCount < 3){
						funData.funCount ++;
					}
					SaveManager.finder.cached.Save();
					// Looks up the Home screen's FunManager so the display matches the saved
					// count.
					var fm = ScreenManager.finder.cached.GetState("Home").
						screen.
						GetComponentInChildren<FunManager>();
					fm.RefreshDisplayFuns();
				}
			)
		);

		return panel;
	}

}
