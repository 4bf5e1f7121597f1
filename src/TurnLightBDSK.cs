/*
 * Spins this object about its local Z axis at 15.5 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class TurnLightBDSK : MonoBehaviour
{
	private void Start()
	{
		this.turnSpeed = 15.5f;
	}

	private void Update()
	{
		base.transform.Rotate(new Vector3(0f, 0f, 1f) * this.turnSpeed * Time.deltaTime);
	}

	private float turnSpeed;
}
