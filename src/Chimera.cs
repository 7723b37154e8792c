/*
 * On start, puts the attachment found by path in the assigned skeleton data into the named slot of
 * this object's Spine skeleton.
 */
using UnityEngine;
using Spine.Unity;

public class Chimera : MonoBehaviour 
{
	public SkeletonDataAsset skeletonDataSource;
	/// <summary>
	/// The picker for this path is scoped to the skeleton data in skeletonDataSource.
	/// </summary>
	[SpineAttachment(false, true, false, "", "skeletonDataSource")]
	public string attachmentPath;
	[SpineSlot]
	public string targetSlot;

	void Start () 
	{
		GetComponent<SkeletonRenderer>().skeleton.FindSlot(this.targetSlot).Attachment = SpineAttachment.GetAttachment(attachmentPath, skeletonDataSource);
	}
}
