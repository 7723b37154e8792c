/*
 * A script with no members. Program puts it on its own object and hands it to MainScene as
 * getLevelBoss.
 */
using UnityEngine;

public class GetLevelBoss : MonoBehaviour
{
}
