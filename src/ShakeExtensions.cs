using UnityEngine;
using System.Collections;

public static class ShakeExtensions
{
	public enum Axis
	{
		X,
		Y,
		Z,
		XY,
		XZ,
		YZ,
		ALL,
	}

	public static IEnumerator LinearShake (this Transform transform, float duration, float magnitude, Axis axis = Axis.XY, bool usePause = true)
	{
		float time = 0f;

		while (time < duration) 
		{
			// With usePause, a zero time scale skips the offset and waits a frame at a time, so the
			// shake waits without ending.
			if (!usePause || Time.timeScale != 0f)
			{
				Vector3 offset = new Vector3 (axis == Axis.X || axis == Axis.XY || axis == Axis.XZ || axis == Axis.ALL ? Random.Range (-magnitude, magnitude) : 0f,
					axis == Axis.Y || axis == Axis.XY || axis == Axis.YZ || axis == Axis.ALL ? Random.Range (-magnitude, magnitude) : 0f,
					axis == Axis.Z || axis == Axis.XZ || axis == Axis.YZ || axis == Axis.ALL ? Random.Range (-magnitude, magnitude) : 0f);
				
				transform.position += offset;
				
				// The offset stays on for one rendered frame, then is undone, so the shake leaves
				// no drift once it finishes.
				yield return new WaitForEndOfFrame (); //to let the shake finish
				
				transform.position -= offset; //bring the transform back since we can't include rotation points :(
			}
			else
				yield return null;

			// Scaled time makes the duration follow slow motion; unscaled time keeps real seconds.
			time += usePause ? Time.deltaTime : Time.unscaledDeltaTime;
		}
	}

	public static IEnumerator RectShake (this RectTransform transform, float duration, float magnitude, Axis axis, bool usePause = true)
	{
		float time = 0f;

		while (time < duration) 
		{
			if (!usePause || Time.timeScale != 0f)
			{
				Vector3 offset = new Vector3 (axis == Axis.X || axis == Axis.XY || axis == Axis.XZ || axis == Axis.ALL ? Random.Range (-magnitude, magnitude) : 0f,
					axis == Axis.Y || axis == Axis.XY || axis == Axis.YZ || axis == Axis.ALL ? Random.Range (-magnitude, magnitude) : 0f,
					axis == Axis.Z || axis == Axis.XZ || axis == Axis.YZ || axis == Axis.ALL ? Random.Range (-magnitude, magnitude) : 0f);

				transform.position += offset;

				yield return new WaitForEndOfFrame (); //to let the shake finish

				transform.position -= offset; //bring the transform back since we can't include rotation points :(
			}
			else
				yield return null;

			time += usePause ? Time.deltaTime : Time.unscaledDeltaTime;
		}
	}
}
