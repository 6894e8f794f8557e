/// <summary>
/// Lists the game modes; CareerMode is the only value.
/// </summary>
public enum GameMode
{
	CareerMode
}
