/*
 * A pausable stopwatch that measures either Time.time or another Timer's current time. Chained to
 * a parent, it stands still whenever the parent is paused or stopped.
 */
using UnityEngine;

public class Timer {
	private float startTime;

	private float pauseTime;

	private bool isStart;

	private Timer relativeTimer;

	public Timer() {
		startTime = 0;
		// -1 means not paused.
		pauseTime = -1;

		relativeTimer = null;
	}

	public Timer(Timer timer) {
		startTime = 0;
		pauseTime = -1;

		relativeTimer = timer;
	}

	public float GetCurTime() {
		if (!isStart) {
			return 0;
		}

		// While paused, the reading is frozen at the pause moment.
		if (pauseTime >= 0) {
			return pauseTime - startTime;
		} else {
			return GetRelativeTimer() - startTime;
		}
	}

	public void Start() {
		startTime = GetRelativeTimer();
		pauseTime = -1;
		isStart = true;
	}

	public void Pause() {
		if (pauseTime >= 0) {
			return;
		}
		pauseTime = GetRelativeTimer();
	}
	
	/// <summary>
	/// Stop keeps startTime; GetCurTime returns 0 until Start resets the timer.
	/// </summary>
	public void Stop()
	{
		isStart = false;
	}
	
	public bool IsStartTime()
	{
		return isStart;
	}

	public void Resume() {
		if(pauseTime == -1) {
			return;
		}

		// Moves the start forward by the paused span. Start at 2, pause at 5 and resume at 9 give
		// a start of 6, so the reading at 10 is 4.
		startTime += GetRelativeTimer() - pauseTime;

		pauseTime = -1;
	}

	private float GetRelativeTimer() {
		if (relativeTimer == null) {
			return Time.time;
		} else {
			return relativeTimer.GetCurTime();
		}
	}
}
