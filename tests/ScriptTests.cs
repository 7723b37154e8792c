/*
 * Checks single scripts on their own. Each test builds a one-object scene with Scene, sets the
 * fields it needs in the setup callback, and then advances simulated time with Run. It asserts on
 * transforms or model state afterwards. The base constructor resets the engine, clears saves and
 * fixes the random seed, so every test starts from the same state.
 */
using System;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest
{
	// Builds a small scene of its own and runs its first frame.
	static T Scene<T>(Action<T> setup) where T : MonoBehaviour, new()
	{
		// script is only assigned inside the registered builder, so it stays null until Load
		// actually builds the scene; it must not be read before Load returns.
		T script = null;
		EngineHost.RegisterScene("test", () => setup(script = new GameObject("test").AddComponent<T>()));
		Load("test");
		return script;
	}

	[Theory]
	[InlineData(TypeItemRotate.item, 186f)]
	[InlineData(TypeItemRotate.bullet, 88888f)]
	public void RotateItemSpinsClockwiseAtItsTypesSpeed(TypeItemRotate type, float speed)
	{
		RotateItem item = Scene<RotateItem>(r => r.typeItem = type);
		float start = item.transform.eulerAngles.z;

		Run(1f);

		// The tolerance is a thousandth of the speed, so 186 allows 0.186 degrees. The expected
		// change is negative because a clockwise turn lowers z.
		Assert.Equal(-speed, item.transform.eulerAngles.z - start, speed / 1000f);
	}

	[Fact]
	public void ScaleStretchesToTheScreensAspect()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Scale scale = Scene<Scale>(s =>
		{
			s.transform.localScale = new Vector3(1f, 2f, 1f);
			s.transform.localPosition = new Vector3(3f, 1f, 5f);
		});

		// 5.333 is 3 × 1280 / 720. Comparing formatted strings ignores differences below the
		// printed precision.
		Assert.Equal(new Vector3(5.333f, 2f, 0.1f).ToString(), scale.transform.localScale.ToString());
		Assert.Equal(new Vector3(8f, 1f, 0f).ToString(), scale.transform.localPosition.ToString());
	}

	[Fact]
	public void ConstrainedCameraFollowsWithinItsBounds()
	{
		ConstrainedCamera follow = Scene<ConstrainedCamera>(c =>
		{
			c.target = new GameObject("target").transform;
			c.target.position = new Vector3(100f, -1f, 0f);
			c.offset = new Vector3(0f, 0f, -10f);
			c.min = new Vector3(-5f, -5f, -20f);
			c.max = new Vector3(5f, 5f, 0f);
		});
		// After the first frame the camera has only moved part of the way toward the clamped
		// target, so x lies between 0.1 and 1.
		Assert.InRange(follow.transform.position.x, 0.1f, 1f);

		Run(5f);

		// The target's x of 100 is clamped to max.x 5. The y of -1 and the offset z of -10 already
		// lie inside min and max, so they pass through unchanged.
		Assert.Equal(new Vector3(5f, -1f, -10f).ToString(), follow.transform.position.ToString());
	}

	[Fact]
	public void ChimeraPutsTheNamedAttachmentOnTheSlot()
	{
		SkeletonDataAsset asset = new SkeletonDataAsset
		{
			slotNames = new[] { "head", "gun" },
			attachments = new[] { new Spine.Attachment { Name = "eyes" }, new Spine.Attachment { Name = "goggles" } }
		};
		SkeletonRenderer renderer = null;
		Scene<Chimera>(c =>
		{
			(renderer = c.gameObject.AddComponent<SkeletonRenderer>()).skeletonDataAsset = asset;
			c.skeletonDataSource = asset;
			c.attachmentPath = "goggles";
			c.targetSlot = "head";
		});

		// Only the named slot gets the "goggles" attachment at index 1, and the other slot stays
		// empty.
		Assert.Same(asset.attachments[1], renderer.skeleton.FindSlot("head").Attachment);
		Assert.Null(renderer.skeleton.FindSlot("gun").Attachment);
	}

	[Fact]
	public void SpineboyInputMovesShootsWhileHeldAndJumpsOnThePress()
	{
		SpineboyBeginnerInput input = Scene<SpineboyBeginnerInput>(i => i.model = i.gameObject.AddComponent<SpineboyBeginnerModel>());
		SpineboyBeginnerModel model = input.model;
		Input.SetAxis("Horizontal", -1f);
		Input.SetButton("Fire1", true);
		Input.SetButton("Jump", true);

		Run(0.5f);
		// -2 after 0.5 s works out to 4 units per second to the left, and the 3 is decimal places.
		Assert.Equal(-2f, model.transform.position.x, 3);
		Assert.True(model.facingLeft);
		Assert.Equal(4, model.shotCount);
		Assert.False(model.isGrounded);

		Input.SetAxis("Horizontal", 0f);
		Input.SetButton("Fire1", false);
		Run(1f);
		// Releasing the axis and Fire1 freezes x and shotCount. Jump is still held, yet the model
		// lands, so holding the button does not jump again.
		Assert.Equal(-2f, model.transform.position.x, 3);
		Assert.True(model.facingLeft);
		Assert.Equal(4, model.shotCount);
		Assert.True(model.isGrounded);
	}

	[Fact]
	public void JumpStartsOnlyFromTheGround()
	{
		SpineboyBeginnerModel model = Scene<SpineboyBeginnerModel>(m => m.jumpDuration = 0.6f);
		model.TryJump();
		Run(0.4f);
		// This second try comes 0.4 s into a 0.6 s jump. Because it is ignored, the model is back
		// on the ground at 0.7 s.
		model.TryJump();
		Run(0.3f);
		Assert.True(model.isGrounded);
	}
}
