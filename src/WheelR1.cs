using System.Collections;
using UnityEngine;

/// <summary>
/// Roulette wheel and ball. The rotor (the numbered ring) turns slowly all the time. On a result
/// the ball orbits the rim (BallR), then drops into the winning pocket and rides it (Ball with
/// fixPos). pockets holds one point per pocket on the rotor, index 0-36 and 37 for "00".
/// </summary>
public class WheelR1 : MonoBehaviour
{
	/// <summary>
	/// The ball, a child of this object with BallR and Ball.
	/// </summary>
	public BallR ball;
	public Transform rotor;
	public Transform[] pockets;

	/// <summary>
	/// Seconds the ball orbits before it drops, and its orbit speed (BallR radians per second).
	/// </summary>
	public float orbitTime = 6f;
	public float orbitSpeed = 6f;

	private float idleSpeed;
	private IEnumerator sequence;

	void Update()
	{
		rotor.Rotate(0f, 0f, -idleSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Keeps the rotor turning at speed degrees per second.
	/// </summary>
	public void StartWheelSpin(int speed)
	{
		idleSpeed = speed;
	}

	/// <summary>
	/// Shows the ball resting in the pocket of number ("0"-"36", "00" or "37").
	/// </summary>
	public void SetBallPos(string number)
	{
		StopSequence();
		ball.gameObject.SetActive(true);
		RestBall(number);
	}

	/// <summary>
	/// Hides the ball until the next result.
	/// </summary>
	public void ResetWheel()
	{
		StopSequence();
		Ball rest = ball.GetComponent<Ball>();
		rest.fixPos = false;
		rest.target = null;
		ball.gameObject.SetActive(false);
	}

	/// <summary>
	/// Launches the ball for the result luckyNo; it settles after orbitTime seconds.
	/// </summary>
	public void SpinWheelSeq1(string luckyNo, int totalWon, int powerSpinValue)
	{
		StopSequence();
		sequence = BallSequence(luckyNo);
		StartCoroutine(sequence);
	}

	IEnumerator BallSequence(string luckyNo)
	{
		Ball rest = ball.GetComponent<Ball>();
		rest.fixPos = false;
		rest.target = null;
		ball.gameObject.SetActive(true);
		ball.SetballParameters(ball.width, ball.height, orbitSpeed);
		ball.enabled = true;
		yield return new WaitForSeconds(orbitTime);
		RestBall(luckyNo);
		sequence = null;
	}

	void RestBall(string number)
	{
		// BallR stops orbiting; Ball keeps the ball on the pocket as the rotor turns.
		ball.enabled = false;
		Ball rest = ball.GetComponent<Ball>();
		rest.target = pockets[SpinWheelRoulette.Pocket(number)];
		rest.fixPos = true;
		ball.transform.position = rest.target.position;
	}

	void StopSequence()
	{
		if (sequence != null)
		{
			StopCoroutine(sequence);
			sequence = null;
		}
	}
}
