/*
 * Slides the MRI base along its local z while a left or right button is held, kept within a fixed
 * range.
 */
using UnityEngine;

public class MoveMRIBase : MonoBehaviour
{
	bool movingLeft;
	bool movingRight;
	public float moveSpeed = 5f;
	public float minX;
	public float maxX;


	void Start ()
	{
		movingLeft = movingRight = false;
	}




	void Update ()
	{
		// If both flags are set, left wins.
		if (movingLeft) {
			// Along the base's own z, which is then clamped.
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		} else if (movingRight) {
			transform.Translate (Vector3.forward * -moveSpeed * Time.deltaTime);
		}
		Vector3 temp = transform.localPosition;
		// minX and maxX bound z: with minX -2 and maxX 2, a z of 2.05 becomes 2.
		temp.z = Mathf.Clamp (transform.localPosition.z, minX, maxX);
		transform.localPosition = temp;
	}

	public void MoveLeft (bool isLeft)
	{
		movingLeft = isLeft;
	}

	public void MoveRight (bool isRght)
	{
		movingRight = isRght;
	}
}
