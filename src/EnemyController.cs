using UnityEngine;
using Holoville.HOTween.Path;

/// <summary>
/// One enemy: its number in the level, its paths and the item it carries.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public string enemy_name;
	public int enemyNum;
	public HOPath pathBackPoin;
	public HOPath pathPoinToAttack;
	public GameObject itemInEnemy;
	public bool isCompletePoin;
}
