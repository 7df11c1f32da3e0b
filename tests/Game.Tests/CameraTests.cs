/*
 * Drives the camera scripts through a scripted host, using simulated frames, mouse drags and
 * clicks, and checks the resulting positions, angles and active flags. Each test builds its scene
 * in one Build call, then advances time with Frames or Host.Step before asserting, so every result
 * shown is the state after those frames have run.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	[Fact]
	public void SmoothFollowSettlesBehindAndAboveAndADragTurnsAndRaisesItClamped()
	{
		// Declared outside the Build lambda so the test can read the component after the scene has
		// been built.
		SmoothFollow follow = null;
		Build(() =>
		{
			follow = MainCamera().gameObject.AddComponent<SmoothFollow>();
			follow.SetTarget(Obj("Target").transform);
		});
		// The 300 frames give the damped follow time to settle. The camera then sits 5 above and
		// 10 behind the target, which is created at the origin.
		Frames(300);
		Assert.Equal(5f, follow.transform.position.y, 2);
		Assert.Equal(-10f, follow.transform.position.z, 2);
		Assert.Equal(0f, follow.transform.eulerAngles.y, 2);
		follow.SetTarget(follow.target);
		// Pressing at (480, 320) and moving to (520, 280) is a drag of 40 pixels right and 40
		// down. While the button is held, rotationDamping reads 6.
		Host.SetMouse(480, 320, true);
		Host.Step();
		Host.SetMouse(520, 280, true);
		Host.Step();
		Assert.Equal(6f, follow.rotationDamping);
		// Releasing puts the damping back to 2. After the settling frames, the drag has swung the
		// camera to x -3.42 and raised it to y 7.
		Host.SetMouse(520, 280, false);
		Frames(300);
		Assert.Equal(2f, follow.rotationDamping);
		Assert.Equal(-3.42f, follow.transform.position.x, 2);
		Assert.Equal(7f, follow.transform.position.y, 2);
		Host.SetMouse(520, 280, true);
		Host.Step();
		// Dragging far down to y -5000 would lift the camera without limit if it were not clamped.
		// The assertion below expects the height to stop at 50.
		Host.SetMouse(520, -5000, true);
		Frames(300);
		Assert.Equal(50f, follow.transform.position.y, 1);
	}

	[Fact]
	public void CameraTargetHelpersHandOverFollowAndCopy()
	{
		Transform target = null, copy = null;
		FollowTransform follower = null;
		SmoothFollow main = null, other = null;
		Build(() =>
		{
			target = Obj("Target").transform;
			main = Add<SmoothFollow>("Main");
			main.gameObject.AddComponent<VehicalCameraManager>();
			var change = Add<ChangeMainCamTarger>("ChangeMain");
			change.mainCamera = main.gameObject;
			change.target = target;
			other = Add<SmoothFollow>("Other");
			var changeOther = Add<ChangeCamTarger>("Change");
			changeOther.sm = other;
			changeOther.trarget = target;
			follower = Add<FollowTransform>("Follower");
			follower.faceForward = true;
			follower.SetTarget(target);
			var copier = Add<CopyRotation>("Copier");
			copier.copyTarget = target;
			copy = copier.transform;
		});
		Assert.False(main.GetComponent<VehicalCameraManager>().enabled);
		Assert.Same(target, main.target);
		Assert.Same(target, other.target);
		target.position = new Vector3(4, 0, 2);
		target.localRotation = Quaternion.Euler(0, 90, 0);
		Host.Step();
		Assert.Equal(target.position, follower.transform.position);
		Assert.Equal(target.forward, follower.transform.forward);
		Assert.Equal(90f, copy.localEulerAngles.y, 3);
	}

	[Fact]
	public void CameraSwitcherCyclesTheCamerasOneAtATime()
	{
		GameObject[] cams = null;
		Build(() =>
		{
			MainCamera();
			// Only C0 starts active, so the clicks should move the single active camera to C1,
			// then C2, then wrap back to C0.
			cams = new[] { Obj("C0"), Obj("C1", null, false), Obj("C2", null, false) };
			Button("Switch", 480, 320).gameObject.AddComponent<CameraSwitcher>().cameras = cams;
		});
		foreach (int expected in new[] { 1, 2, 0 })
		{
			Click(480, 320);
			// Checks that exactly one camera is active after each click: the one at the expected
			// index.
			for (int i = 0; i < 3; i++) Assert.Equal(i == expected, cams[i].activeSelf);
		}
	}

	[Fact]
	public void CameraTargetTurnsOnceOverAListedGroundAndBackOverAnother()
	{
		RotateCameraTarget turner = null;
		Build(() =>
		{
			turner = Add<RotateCameraTarget>("Truck");
			// The truck stands 2 units up, so it is above the 10×10 boxes. Ramp is at the origin
			// and Road is centred at x 20.
			turner.transform.position = new Vector3(0, 2, 0);
			turner.cameraTarget = Obj("CameraTarget").transform;
			turner.rotateAngle = 30;
			// Only the name "Ramp" is listed and no tags are listed, so Road counts as an unlisted
			// ground.
			turner.names = new[] { "Ramp" };
			turner.tags = new string[0];
			Box(Obj("Ramp"), new Vector3(10, 1, 10));
			Box(Obj("Road"), new Vector3(10, 1, 10)).transform.position = new Vector3(20, 0, 0);
		});
		Frames(3);
		Assert.Equal(30f, turner.cameraTarget.eulerAngles.y, 3);
		turner.transform.position = new Vector3(20, 2, 0);
		Host.Step();
		// Over Road the target turns back to 0. The modulo accepts 360 as well as 0.
		Assert.Equal(0f, turner.cameraTarget.eulerAngles.y % 360, 3);
		turner.transform.position = new Vector3(0, 2, 0);
		Host.Step();
		Assert.Equal(30f, turner.cameraTarget.eulerAngles.y, 3);
	}

	[Fact]
	public void ReverseTargetTurnsRoundAtMostOnceASecondWhileReversing()
	{
		ReveseTarget target = null;
		Build(() =>
		{
			target = Add<ReveseTarget>("Target");
			target.gameObject.AddComponent<ReveseMovementCheck>().ReverseMovment = true;
		});
		// Just after Build, with ReverseMovment set, the target has already turned to 180.
		Assert.Equal(180f, target.transform.eulerAngles.y, 3);
		Frames(30);
		Assert.Equal(180f, target.transform.eulerAngles.y, 3);
		// No turn happens within the first 30 frames. By frame 61 a second turn has brought it
		// back to 0, which is the once-a-second limit the test name describes.
		Frames(31);
		Assert.Equal(0f, target.transform.eulerAngles.y % 360, 3);
		target.GetComponent<ReveseMovementCheck>().ReverseMovment = false;
		// Once reversing stops, 120 more frames leave the heading unchanged.
		Frames(120);
		Assert.Equal(0f, target.transform.eulerAngles.y % 360, 3);
	}
}
