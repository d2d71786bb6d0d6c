/*
 * Turns this object toward a target transform every frame. StartArrow sets the target and shows
 * the object, OffArrow clears it and hides the object, and Instance looks the object up once and
 * then caches it.
 */
using UnityEngine;

public class NavigationArrow : Animals.Controller
{
	private static NavigationArrow _instance;

	public Transform targetPos;

	public static NavigationArrow Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<NavigationArrow>();
			}
			return _instance;
		}
	}

	public void StartArrow(Transform target)
	{
		targetPos = target;
		gameObject.SetActive(true);
	}

	public void OffArrow()
	{
		targetPos = null;
		gameObject.SetActive(false);
	}

	private void Update()
	{
		if (targetPos != null)
		{
			transform.LookAt(targetPos);
			// Keeps only the yaw from LookAt, then sets a fixed -25 degree pitch and zero roll,
			// whatever the height of the target.
			transform.rotation = Quaternion.Euler(-25f, transform.eulerAngles.y, 0f);
		}
	}
}
