/*
 * Moves the object node by node along movePath at speed while moveBall is set; after the last node
 * it clears moveBall and sets fixPos, and Update then snaps it to target whenever no LeanTween
 * tween is running on it.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public Transform target;
	public float reachDis = 0.1f;
	public float speed = 1;
	public float alternateSpeed = 2;
	public float rotSpeed = 10;
	public bool moveBall = false;
	public Transform[] movePath;
	public int currentNodeID = 0;
	public bool longPath = false;
	public bool startPosFix = false;
	public bool fixPos = false;

	public void MoveBalll ()
	{
		if(startPosFix)
		{
			transform.localPosition = movePath [0].localPosition;
			startPosFix = false;
		}


		Vector3 dir = movePath [currentNodeID].position - transform.position;
		float counter = 5f;
		if (currentNodeID <= 24)
			longPath = false;
		
		// Squared lengths avoid a square root: with reachDis 0.1 a node counts as reached once the
		// squared distance is 0.01 or less.
		if (dir.sqrMagnitude > reachDis * reachDis) {
			dir = dir.normalized;
			transform.Translate (dir * speed * Time.deltaTime, Space.World);
			Quaternion toRot = Quaternion.LookRotation (dir);
		} else {

			Debug.Log(currentNodeID + " offset max" + dir.sqrMagnitude);
			ChangeDestNode ();

		}
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere (transform.position, reachDis);
	}

	void ChangeDestNode ()
	{
		
		currentNodeID ++;
		Debug.Log(currentNodeID + " nodesC");
		// currentNodeID now equals the path length, so clearing moveBall keeps Update from
		// indexing past the array.
		if (currentNodeID == movePath.Length) {
			moveBall = false;
			fixPos = true;

		}
	}

	void Update ()
	{
		if(moveBall) {
			LeanTween.cancel (gameObject);
			
			MoveBalll ();
		}
        if (target != null)
        {
            if (fixPos)
            {
                if (LeanTween.isTweening(gameObject) == false)
                {
					LeanTween.cancel(gameObject);
                    transform.position = target.position;
                }
            }
        }
	}
}
