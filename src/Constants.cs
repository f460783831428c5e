public static class Constants {
	// Levels are numbered from 1; the level manager opens the map of the one before.
	public static int Selected_Level = 1;
	public static bool IsTutorial = false;
	public static bool IS_DESTINATION_LEVEL = false;
	public static int HeadShots = 0;
}
