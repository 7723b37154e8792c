// Stand-in for the Spine runtime (not Spine): a skeleton data asset holds slot names and attachments,
// a renderer's skeleton has its slots, and a slot shows the attachment set on it.
using System.Linq;
using UnityEngine;

namespace Spine
{
	public class Attachment
	{
		public string Name;
	}

	public class Slot
	{
		public string Name;
		public Attachment Attachment;
	}

	public class Skeleton
	{
		private readonly Slot[] slots;

		public Skeleton(string[] slotNames)
		{
			slots = slotNames.Select(slotName => new Slot { Name = slotName }).ToArray();
		}

		public Slot FindSlot(string slotName)
		{
			return slots.FirstOrDefault(slot => slot.Name == slotName);
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : Object
	{
		public string[] slotNames;
		public Attachment[] attachments;
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public Skeleton skeleton;

		void Awake()
		{
			skeleton = new Skeleton(skeletonDataAsset.slotNames);
		}
	}

	public class SpineSlot : System.Attribute
	{
	}

	public class SpineAttachment : System.Attribute
	{
		public SpineAttachment(bool currentSkinOnly, bool returnAttachmentPath, bool placeholdersOnly, string slotField, string dataField)
		{
		}

		// Finds the attachment that the path names in the asset.
		public static Attachment GetAttachment(string attachmentPath, SkeletonDataAsset skeletonDataAsset)
		{
			return skeletonDataAsset.attachments.FirstOrDefault(attachment => attachment.Name == attachmentPath);
		}
	}
}
