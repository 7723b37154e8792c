/// <summary>
/// Holds one static flag, unityAdsReady, shared by the whole process and false until set.
/// </summary>
public class GameContex
{
	public static bool unityAdsReady;
}
