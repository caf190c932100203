/*
 * Contract that gives, for an AudioSource, a track controller and an enumerator of instructions
 * run with that controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SelneRa.SoccerHeroes.Announcers;

public interface IAudioInstructionSet{
    AudioTrackController GetController(AudioSource audioSource);
    IEnumerator GetInstructionSet(AudioSource audioSource, AudioTrackController controller);
}
