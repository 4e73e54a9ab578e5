using System.Collections;
using UnityEngine;

/// <summary>
/// Turns one ring of a number wheel so that a segment rests at the top. Segment i sits at
/// -360/segments*i degrees about z, so segments must match the ring (10 for the digit rings,
/// 13 for card values, 3 or 4 for ranks and suits).
/// </summary>
public class SpinWheelnew : MonoBehaviour
{
	public int segments = 10;
	/// <summary>
	/// Length of an animated spin in seconds, and the whole turns made before stopping.
	/// </summary>
	public float spinTime = 3f;
	public int turns = 3;

	/// <summary>
	/// The raw result digit the ring was last sent (written by GameController).
	/// </summary>
	[HideInInspector]
	public int temp;

	private IEnumerator spin;

	/// <summary>
	/// Spins the ring and stops on segment target. wheelIndex is the ring (1 outer, 2 mid, 3 inner).
	/// </summary>
	public void startRotation(string target, int wheelIndex)
	{
		StopSpin();
		spin = Spin(SegmentAngle(target));
		StartCoroutine(spin);
	}

	/// <summary>
	/// Puts the ring on segment target at once.
	/// </summary>
	public void startRotationImmediate(string target, int wheelIndex)
	{
		StopSpin();
		transform.localEulerAngles = new Vector3(0f, 0f, SegmentAngle(target));
	}

	protected virtual int Segment(string target)
	{
		return int.Parse(target);
	}

	float SegmentAngle(string target)
	{
		return -360f / segments * (Segment(target) % segments);
	}

	void StopSpin()
	{
		if (spin != null)
		{
			StopCoroutine(spin);
			spin = null;
		}
	}

	/// <summary>
	/// Turns clockwise by the whole turns plus what is left to the end angle, slowing down.
	/// </summary>
	IEnumerator Spin(float end)
	{
		float start = transform.localEulerAngles.z;
		float travel = turns * 360f + ((start - end) % 360f + 360f) % 360f;
		for (float t = 0f; t < spinTime; t += Time.deltaTime)
		{
			float k = 1f - (1f - t / spinTime) * (1f - t / spinTime);
			transform.localEulerAngles = new Vector3(0f, 0f, start - travel * k);
			yield return null;
		}
		transform.localEulerAngles = new Vector3(0f, 0f, end);
		spin = null;
	}
}
