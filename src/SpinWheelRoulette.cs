using UnityEngine;

/// <summary>
/// Puts the roulette number ring on a pocket at once. Pockets are numbered 0-36 and 37 for the
/// double zero, which arrives both as "00" and as "37".
/// </summary>
public class SpinWheelRoulette : SpinWheelnew
{
	public SpinWheelRoulette()
	{
		segments = 38;
	}

	/// <summary>
	/// Same as startRotationImmediate; the init handler sends the double zero as "00".
	/// </summary>
	public void startWheelRotationImmediate(string number, int idx)
	{
		startRotationImmediate(number, idx);
	}

	protected override int Segment(string target)
	{
		return Pocket(target);
	}

	/// <summary>
	/// Pocket index of a roulette number: "00" and "37" give 37.
	/// </summary>
	public static int Pocket(string number)
	{
		return number == "00" ? 37 : int.Parse(number);
	}
}
