/// <summary>
/// Declares the quest and user-notification contracts: a quest is accepted with RoundData, receives
/// collection, star, timer and mulligan events, and can be asked for its status.
/// </summary>
public interface IQuest
{
	void OnAccepted(RoundData inQuest);
	void OnUpdate();
	bool OnUpdateStatus(params object[] inParams);
	bool GetStatus();
	void OnItemCollect(CollectibleType inType, int inCount);
	void OnStarsCollect(int inValue);
	int GetStarsCollectedCount();
	void OnTimerCollected(int inValue, bool inCollected, bool inWarning);
	RoundData GetRoundData();
	void OnMulliganDone();
	void Clear();
}

public interface IUserNotify
{
	bool IsReady();
	void Show();
	bool CanShow();
	bool pShownOnLaunch { get; set; }
	bool IsDone();
}
