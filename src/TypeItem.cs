public enum TypeItem
{
	/// <summary>
	/// Program names item prefabs "item" plus the member name, so renaming a member renames its
	/// prefab.
	/// </summary>
	bullet2, bullet3, bullet4, bullet5, bullet6, bullet7, bullet8, bullet9, bullet10,
	twoBullet, threeBullet, shield, combo
}

public enum TypeItemRotate
{
	item, bullet
}
