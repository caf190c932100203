/*
 * Serializable trail settings: the events starting and ending it, and two timing values.
 */
using UnityEngine;

[System.Serializable]
public class PowerupTrail {

	public enum TriggerTime{Never,Init,Kick,Goal};
	public TrailRenderer renderer;
	public TriggerTime start;
	public TriggerTime end;
	public float disapearTime = 0.5f;
	public float lengthTime = 0.5f;

}
