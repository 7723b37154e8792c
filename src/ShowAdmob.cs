/// <summary>
/// Shows the interstitial between levels through SocialManager.
/// </summary>
public class ShowAdmob
{
	private static ShowAdmob instance;

	public static ShowAdmob Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ShowAdmob();
			}
			return instance;
		}
	}

	public void ShowBigBanner()
	{
		SocialManager.Instance.RequestAds();
		SocialManager.Instance.ShowAds();
	}
}
