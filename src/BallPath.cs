/*
 * Component holding an integer array, availablePoints, set in the Inspector.
 */
using UnityEngine;

public class BallPath : MonoBehaviour {

    public int[] availablePoints;

}
