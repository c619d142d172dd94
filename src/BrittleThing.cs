/*
 * Breaks the object when a collision's relative speed exceeds _breakingSpeed. It starts the
 * TriangleExplosion shatter and reports its position and kind to the BreakingThings controller.
 */
using UnityEngine;

public class BrittleThing : MonoBehaviour
{

	public BrittleThing.ThingType type;

	public enum ThingType
	{
		Bottle,
		Cup,
		Plate,
	}
	
	[SerializeField]
	private float _breakingSpeed = 10;
	[SerializeField]
	private BreakingThings _controller;

	/// <summary>
	/// Set before shattering so that later collisions cannot report the same object twice.
	/// </summary>
	private bool _destroyed;
	private bool _dropping;



	private void OnCollisionEnter(Collision other)
	{
		float speed = other.relativeVelocity.magnitude;
		if(!_destroyed & speed > _breakingSpeed)
		{
			Destroy();
		}
	}

	private void Destroy()
	{
		_destroyed = true;
		GetComponent<TriangleExplosion>().Destroying();
		_controller.ThingIsBroken(transform.position, type);

	}

}
