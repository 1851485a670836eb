/// <summary>
/// Shared counter; GamePlayScript.Start resets it on every level load.
/// </summary>
public static class GameConstant
{
	public static int counter = 0;
}
