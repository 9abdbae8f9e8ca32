namespace NekoKaidan
{
	public class ReleaseState {
		/// <summary>
		/// False for a build handed in before release: Hard is then open without the unlock dialog.
		/// </summary>
		public static bool isReleased = true;

		public static bool IsReleased () {
			return isReleased;
		}
	}
}
