// A plain stand-in for the UI library's helper class (its sound volume), written for this project.
public static class NGUITools
{
	public static float soundVolume = 1f;
}
