/*
 * Checks Gravity's pull on the stub engine: a heavy sun pulls a near body after one frame, while
 * the sun and a body 2000 units away keep zero velocity.
 */
using UnityEngine;
using Xunit;

public class GravityTests
{
	private static Rigidbody Body(string name, float x)
	{
		GameObject body = new GameObject(name);
		body.transform.position = new Vector3(x, 0f, 0f);
		body.AddComponent<Collider>();
		return body.AddComponent<Rigidbody>();
	}

	[Fact]
	public void BodiesInRangeArePulledTowardTheObject()
	{
		Engine.Reset();
		Rigidbody sun = Body("sun", 0f), near = Body("near", 10f), far = Body("far", 2000f);
		sun.mass = 10f;
		sun.gameObject.AddComponent<Gravity>();
		Engine.Frames(1);
		// Pull = mass / r^2 = -0.1, over one 0.02 s frame on a body of mass 1.
		Assert.Equal(-0.002f, near.velocity.x, 5);
		Assert.Equal(default(Vector3), sun.velocity);
		Assert.Equal(default(Vector3), far.velocity);
	}
}
