using System.Collections.Generic;
using SelneRa;
using SelneRa.SoccerHeroes.UI;

/// <summary>
/// The career map: a MapItemSlot per stage of the career (its name and the balls earned of its matches), refreshed
/// each time the map is shown, the player's avatar on the slot of the stage being played. HideMap hides it (a
/// challenge or notification taking the player elsewhere).
/// </summary>
public class CareerMap : GuiSingleton<CareerMap>
{
	public MapItemSlot _SlotTemplate;
	public UIGrid _Grid;

	private readonly List<MapItemSlot> mSlots = new List<MapItemSlot>();

	public void ShowMap()
	{
		Show();
		List<StageData> stages = StageManager.Instance.Database.StageDataList;
		for (int i = 0; i < stages.Count; i++)
		{
			if (i == mSlots.Count)
			{
				mSlots.Add(NGUITools.AddChild(_Grid.gameObject, _SlotTemplate.gameObject).GetComponent<MapItemSlot>());
				mSlots[i].gameObject.SetActive(true);
			}
			mSlots[i].name = stages[i].stage.ToString();
			mSlots[i].SetItemSlot(stages[i]);
			mSlots[i].UpdateSlot();
			if (stages[i].stage == StageManager.currentStage)
			{
				UIPlayerAvatar.SetSlot(mSlots[i].GetComponent<MapSlot>());
			}
		}
		_Grid.Reposition();
	}

	public static void HideMap()
	{
		if (Instance != null && Instance.isShown)
		{
			Instance.Hide();
		}
	}
}
