namespace NekoKaidan
{
	/// <summary>
	/// The order is the index of StageSelectController.buttonBG, its icons and textColor.
	/// </summary>
	public enum StageState {
		Locked,
		Opened,
		Cleared,
	}

	/// <summary>
	/// Set by stage number in StageManager.GetStageType.
	/// </summary>
	public enum StageType {
		Normal,
		Movie,
		Campaign,
	}
}
