/*
 * Turns swipe gestures into goalkeeper animation commands. OnSwipe only stores the gesture, and
 * the next FixedUpdate handles it and then clears it, so only the last swipe between two fixed
 * steps takes effect. Init must set the GoalieController before any swipe is handled, because its
 * animator receives every parameter and trigger. Left and right swipes fire dive triggers, while
 * the other directions set BallPosX and BallPosY and then fire ReactToBall.
 */
using UnityEngine;

public class PlayerControlledGolie : SwipeRecognizer
{
    GoalieController mGoalieController = null;
    /// <summary>
    /// Holds a gesture from OnSwipe until FixedUpdate consumes it; null means no swipe is pending.
    /// </summary>
    SwipeGesture mSwipeGesture = null;

	void FixedUpdate()
	{
        if (mSwipeGesture != null)
        {
            OnPlayerControlledSwipe();
            // Clearing the gesture makes each swipe fire its animation once rather than on every
            // fixed step.
            mSwipeGesture = null;
        }
	}

    public void Init(GoalieController goalieController)
    {
        mGoalieController = goalieController;
    }

    void OnPlayerControlledSwipe()
    {
        switch (mSwipeGesture.Direction)
        {
            case FingerGestures.SwipeDirection.Left:
                mGoalieController.animator.SetTrigger("DiveLeft");
                break;
            
            case FingerGestures.SwipeDirection.Right:
                mGoalieController.animator.SetTrigger("DiveRight");
                break;
            
            case FingerGestures.SwipeDirection.Up:

                mGoalieController.animator.SetFloat("BallPosX", 0.0f);
                mGoalieController.animator.SetFloat("BallPosY", 1.0f);
                mGoalieController.animator.SetTrigger("ReactToBall");
                break;
            
            case FingerGestures.SwipeDirection.Down:
                
                mGoalieController.animator.SetFloat("BallPosX", 1.0f);
                mGoalieController.animator.SetFloat("BallPosY", 0.0f);
                mGoalieController.animator.SetTrigger("ReactToBall");
                break;
            
            // The floats are set before ReactToBall fires so the reaction reads the new values.
            // For example, an upper-right diagonal swipe gives BallPosX -1 and BallPosY 1, and a
            // lower-left one gives 1 and -1.
            case FingerGestures.SwipeDirection.UpperRightDiagonal:
                
                mGoalieController.animator.SetFloat("BallPosX", -1.0f);
                mGoalieController.animator.SetFloat("BallPosY", 1.0f);
                mGoalieController.animator.SetTrigger("ReactToBall");
                break;
            
            case FingerGestures.SwipeDirection.UpperLeftDiagonal:

                mGoalieController.animator.SetFloat("BallPosX", 1.0f);
                mGoalieController.animator.SetFloat("BallPosY", 1.0f);
                mGoalieController.animator.SetTrigger("ReactToBall");
                break;
            
            case FingerGestures.SwipeDirection.LowerRightDiagonal:

                mGoalieController.animator.SetFloat("BallPosX", -1.0f);
                mGoalieController.animator.SetFloat("BallPosY", -1.0f);
                mGoalieController.animator.SetTrigger("ReactToBall");
                break;
            
            case FingerGestures.SwipeDirection.LowerLeftDiagonal:

                mGoalieController.animator.SetFloat("BallPosX", 1.0f);
                mGoalieController.animator.SetFloat("BallPosY", -1.0f);
                mGoalieController.animator.SetTrigger("ReactToBall");
                break;
            
            // Any other direction leaves the animator unchanged, and the gesture is still cleared.
            default:
                break;
        }

    }

    void OnSwipe(SwipeGesture gesture)
    {
        mSwipeGesture = gesture;
    }
}
