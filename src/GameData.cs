/// <summary>
/// The game's purchase state.
/// </summary>
public static class GameData {

	/// <summary>
	/// True only once the premium purchase is made; until then the game keeps its free limits.
	/// </summary>
	public static bool isPremium = false;
}
