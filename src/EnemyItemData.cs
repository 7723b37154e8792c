/// <summary>
/// The items a level drops, in order.
/// </summary>
[System.Serializable]
public class EnemyItemData
{
	public EnemyItem[] listEnemyItem;

	[System.Serializable]
	public class EnemyItem
	{
		public string item_name;
		public int numEnemy;
	}
}
