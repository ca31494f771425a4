/*
 * Measures level time from Time.timeSinceLevelLoad minus paused intervals. StartTimer ignores
 * repeat calls, and pause and resume must alternate so that each pause is counted once. Toggle
 * fires once per timeDelay seconds of running time.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private double start = -1;
	public bool isStarted;
	private double startTime = -1;
	private float timeDelay;
	/// <summary>
	/// The last computed elapsed value; it is returned as-is while paused or stopped.
	/// </summary>
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	public bool isPaused;
	
	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	
	public void Stop(){
		reset();
		isPaused = false;
		isStarted = false;
	}
	
	public void StartTimer(){
		if(isStarted)
			return;
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume(){
		isPaused = false;
		paused_seconds = paused_seconds + (Time.timeSinceLevelLoad - start_paused_seconds);
	}
	
	public void SetTimeDuration(float t){
		timeDelay = t;
	}
	
	public void Increment(float t){
		start = start + t;
		// A start later than now would make elapsed time negative, so the timer resets.
		if(start > Time.timeSinceLevelLoad)
			reset();
	}
	
	public void Decrement(float t){
		start = start - t;
		if(start < 0)
			reset();
	}
	
	public int GetElapsedTime(){
		if(!isPaused  && isStarted ){
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		return (int)seconds;
	}
	
	public float GetElapsedSeconds(){
		if(!isPaused  && isStarted ){
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}
		return (float)seconds;
	}
	
	
	public bool Toggle(){
		if(!isPaused && isStarted ){
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			
			// With timeDelay 2, startTime 2 and seconds 4.5, the gap is 2.5, so this returns true
			// and the next one is at 6.5.
			if(seconds-startTime >=timeDelay){
				startTime = seconds;
				return true;
			}
			else 
				return false;
		}
		return false;
	}
}
