/*
 * Draws editor gizmos for an ordered list of waypoints. Null entries are skipped, and green lines
 * join each pair of neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaycasterContainer: MonoBehaviour {

	public List<Transform> waypoints = new List<Transform>();

	void OnDrawGizmos()
	{
		for(int i = 0; i < waypoints.Count; i++)
		{
			if(waypoints[i] == null)
				continue;
			// Each waypoint gets a translucent cyan solid sphere of radius 2 and a wire sphere of
			// radius 20.
			Gizmos.color = new Color(0,1,1,0.3f);
			Gizmos.DrawSphere(waypoints[i].transform.position, 2);
			Gizmos.DrawWireSphere(waypoints[i].transform.position, 20);
			// The last waypoint and any waypoint whose next entry is null get no line.
			if(i < waypoints.Count-1 && waypoints[i] != null && waypoints[i+1] != null && waypoints.Count > 0)
			{
				Gizmos.color = Color.green;
				if(i < waypoints.Count - 1) //следующая существует
					Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position); //рисуете к ней линию
			}
		 
		}
	}
}
