namespace NekoKaidan
{
	/// <summary>
	/// The order is the index of ModeSelectController.buttons, Constants.GameModeNames and
	/// AnalyticsConstants.ScreenNameStages; stage folders are named by ToString().
	/// </summary>
	public enum Mode {
		Normal,
		Hard,
		VeryHard,
		Easy,
		UltraHard,
	}
}
