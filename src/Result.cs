/*
 * Eases the local scale toward a target by Lerp, with scaleStep as the fraction covered per call;
 * AlterPlayerScale targets initMagnitude plus scaleValue on all three axes.
 */
using UnityEngine;

public class Result : MonoBehaviour {

		float scaleStep;
		bool startScale = false;

		public void ApplyScale() {
	}

	void Update() {
		if(startScale)	
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(10f, 10f, 10f), scaleStep);
	}


	public void AlterPlayerScale(float scaleValue, float initMagnitude, float scalingDuration)
	{
		Vector3 CalcV = new Vector3(initMagnitude + scaleValue, initMagnitude + scaleValue, initMagnitude + scaleValue);
		this.transform.localScale = Vector3.Lerp(this.transform.localScale, CalcV, scaleStep);
	}

}
