using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DebugGUI;

public static class NyankoFieldDebugGUIProvider {

	public static DebugGUI.Control GetControl()
	{
		// The field is looked up once, when the panel is built, and every callback below uses that
		// same instance.
		var field = Field.finder.cached;

		var panel = new DebugGUI.Panel();

		panel.controls.Add(
			new DebugGUI.LabelField(
				"次のフィールドアイテム誕生まであと",
				()=>HamsterDebugGUIUtils.TimeToString(TimeSpan.FromSeconds(field.GetComponent<FieldItemGenerator>().countDownTimer.current))
			)
		);

		panel.controls.Add(
			new DebugGUI.Button(
				"苗を成長させる",
				()=>{
					// Only items that are not yet harvestable can be grown; when none exist the
					// button does nothing.
					var items = field.items.Where(
						f=>!f.status.harvestable
					).ToArray();
					if(items.Any()){
						var item = items[UnityEngine.Random.Range(0, items.Length)];
						item.stateManager.ChangeState("Growing");
					}
				}
			)
		);

		panel.controls.Add(
			new DebugGUI.Button(
				"畑をリセット",
				()=>{
					field.DestroyAllItems();
				}
			)
		);

		panel.controls.Add(
			new DebugGUI.ListBox(
				"ブーストアイテム",
				new ListBoxOption[]{
					new ListBoxOption("リセット", 0),
					new ListBoxOption("+1", 1)
				},
				(option)=>{
					// Option value 0 clears the booster count; any other value is added to it.
					if(((int)option.value) == 0){
						DataFinder.Cached<ICountableItemsData>().
							Booster().
							count = 0;
					}else{
						DataFinder.Cached<ICountableItemsData>().
							Booster().
							Acquire((int)option.value);
					}
					// Saved after either branch so the change survives a restart.
					SaveManager.finder.cached.Save();
				}
			)
		);

		panel.controls.Add(
			new DebugGUI.ListBox(
				"時間をスキップ",
				new ListBoxOption[]{
					new ListBoxOption("1 分", 60f),
					new ListBoxOption("5 分", 5 * 60f),
					new ListBoxOption("15 分", 15 * 60f)
				},
				(option)=>{
					// The option value is seconds, so "5 分" passes 300.
					field.GetComponent<FieldItemGenerator>().SkipTime((float)option.value);
				}
			)
		);

		panel.controls.Add(
			new DebugGUI.ScrollListBox(
				"アイテム",
				()=>{
					// The list is always returned empty, since the loop adds nothing.
					var list = new List<ListBoxOption>();
					foreach(var item in field.items){
						if(!item.status.harvestable){
						}
					}
					return list.ToArray();
				},
				(options)=>{
				}
			)
		);

		return panel;
	}


}
