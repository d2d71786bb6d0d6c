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
				// FindObjectOfType skips inactive objects.
				_instance = Object.FindObjectOfType<NavigationArrow>();
			}
			return _instance;
		}
	}

	public void StartArrow(Transform target)
	{
		targetPos = target;
		base.gameObject.SetActive(true);
	}

	public void OffArrow()
	{
		targetPos = null;
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (targetPos != null)
		{
			base.transform.LookAt(targetPos);
			// Keep only the heading from LookAt; pitch is pinned at -25 degrees and roll at zero.
			base.transform.rotation = Quaternion.Euler(-25f, base.transform.eulerAngles.y, 0f);
		}
	}
}
