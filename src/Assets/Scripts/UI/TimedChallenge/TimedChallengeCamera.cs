/*
 * Camera component for the timed challenge; its Dispose does nothing.
 */
using UnityEngine;

public class TimedChallengeCamera : MonoBehaviour
{
	public void Dispose()
	{

	}
}
