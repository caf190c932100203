/*
 * States an audio track can be in, and the layer it plays on.
 */
using UnityEngine;

public enum AudioTrackState{
	Playing,
	Paused,
	Stopped,
	Canceled
}

public enum AudioTrackLayer{
	Undefined,
	Music,
	SFX,
	VoiceOver
}
