namespace NekoKaidan
{
	public class Constants {
		// Indexed by the Mode value.
		public static readonly string[] GameModeNames = { "ふつう", "ちょいムズ", "げきムズ", "かんたん", "ちょ〜げきムズ" };
	}

	public class AnalyticsConstants {
		// Indexed by the Mode value.
		public static readonly string[] ScreenNameStages = { "ステージ選択(ふつう)", "ステージ選択(ちょいムズ)", "ステージ選択(げきムズ)", "ステージ選択(かんたん)", "ステージ選択(ちょ〜げきムズ)" };
	}
}
