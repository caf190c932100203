/*
 * Contract for an object positioned by a position mode and animated through play, idle, stop and
 * blend-reset calls.
 */
using UnityEngine;

public interface IAligner {
    void SetPositionMode(PositionMode inPositionMode);
    PositionMode pCurrentPositionMode { get; set; }
    Animator pAnimator { get; set; }
    void PlayAnimation(string inAnimName);
    void PlayIdleAnimation();
    void StopAnimation();
    void ResetBlends();
    GameObject pGameObject { get; }
}
