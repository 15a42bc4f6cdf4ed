/*
 * Moves this object back and forth between Node1 and Node2 by lerping a fraction speed of the
 * remaining gap each physics step, switching target when within 0.1.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

		public float speed=0.5f;
	
	public Transform Node1;
	public Transform Node2;
	Transform currentNode;
	Transform targetNode;
	float dist;
	void Start () {
		
		currentNode=transform;
		targetNode=Node2;
	}
	
	void FixedUpdate () {
		Debug.Log("currentNode: "+currentNode.position);
		// dist starts at zero, so the first step turns the target to Node1.
		if (dist<0.1f)
		{
			Debug.Log("dist under");
			if (targetNode==Node2)
			{
				currentNode=transform;
				targetNode=Node1;
			}
			else
			{
				currentNode=transform;
				targetNode=Node2;
			}
			
		}
		dist=Vector3.Distance(transform.position,targetNode.position);
		// Because currentNode is this transform, each step covers the fraction speed of what
		// remains, e.g. 0.5 halves the gap: 4, 2, 1, 0.5.
		transform.position=Vector3.Lerp(currentNode.position,targetNode.position,speed);
	}
}
