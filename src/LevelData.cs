/// <summary>
/// One level: which enemy flies in, along which start path, to which point, after how many seconds.
/// </summary>
[System.Serializable]
public class LevelData
{
	public Enemy[] enemies;

	[System.Serializable]
	public class Enemy
	{
		public string enemy_name;
		public string pathStart;
		public string number;
		public float time;
	}
}
