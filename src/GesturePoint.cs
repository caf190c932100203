/*
 * Tracks one touch target in a gesture sequence. While the parent panel accepts input, each
 * FixedUpdate measures the last touch's distance from this object's local position, and the point
 * whose index matches the shared static activeIndex is entered once the touch comes within RADIUS.
 * Entering plays a sound, fades the sprites, shows the pop effect and advances activeIndex so the
 * next point can be entered. The closest distance seen while entered becomes a score and a
 * feedback label once the touch leaves or the time window ends. Init must run before FixedUpdate,
 * because both use the parent.
 */
using UnityEngine;

public class GesturePoint : MonoBehaviour {
	/// <summary>
	/// Shared by every point, so points can only be entered in index order.
	/// </summary>
	public static int activeIndex = 0;
	public bool wasHit;
	public const float RADIUS = 50.0f;

	public UILabel feedbackLabel;

	private GesturePanel _parent;
	private int _index;

	public UISprite[] sprites;

	private bool _isEntered = false;
	private float _timeEntered = 0;

	private ParticleSystem _popFx;

	private bool _wasActive = false;

	public float closestDistance = float.MaxValue;

	private float MAX_TIME = 0.5f;

	public void Init(GesturePanel parent, int index) {
		this._parent = parent;
		this._index = index;

		_popFx = NGUITools.AddChild(gameObject, this._parent.GetPopFx(this._index).gameObject).GetComponent<ParticleSystem>();
    }

	public void OnEnter() {
		// Points entered out of turn are ignored until activeIndex reaches them.
		if(GesturePoint.activeIndex != _index) return;
		_isEntered = true;
		_popFx.gameObject.SetActive(true);

		wasHit = true;

		if(_parent.AllHit) {
			SelneRa.AudioController.PlaySFX("GestureComplete", false, "SFX", 1.0f, 1.0f, 0.0f);
		} else {
			// The fifth argument grows with the hit count, e.g. 4 hits give sqrt(4)/5 = 0.4.
			SelneRa.AudioController.PlaySFX("GestureMidpoint", false, "SFX", 1.0f, Mathf.Sqrt(_parent.HitCount)/5.0f, 0.0f);
		}
		
		foreach(UISprite sprite in sprites) {
			TweenAlpha.Begin(sprite.gameObject, 0.3f, 0.0f);
		}

		float distance = GetTouchDistanceFromCenter();
		closestDistance = distance<closestDistance?distance:closestDistance;

		_timeEntered = Time.time;

		GesturePoint.activeIndex++;
	}

	void FixedUpdate() {
		if(this._parent.state != GesturePanel.GesturePanelState.ACCEPTING_INPUT)
			return;
		
		float distance = GetTouchDistanceFromCenter();

		if(!_isEntered && distance < RADIUS && !wasHit) {
			OnEnter();
		}

		if(_isEntered)  {
			closestDistance = distance<closestDistance?distance:closestDistance;
			// Scoring ends when the touch is more than 75 units away (RADIUS+25) or when 0.5
			// seconds have passed since entry.
			if(distance > (RADIUS+25) || _timeEntered+MAX_TIME < Time.time) {
				feedbackLabel.text = GetFeedbackText();
				feedbackLabel.gameObject.SetActive(true);
				_isEntered = false;
			}
		}

		// The _wasActive flag makes the BeginGame tweens start only once, the first time this
		// point becomes the active one.
		if(GesturePoint.activeIndex == _index && !_wasActive) {
			_wasActive = true;
			UITweener[] tweeners = GetComponentsInChildren<UITweener>();
			foreach(UITweener tweener in tweeners) {
				if(tweener.tweenGroup == (int)TweenGroup.BeginGame) {
					tweener.enabled = true;
				}
			}
		}
			
	}

	public int GetScore() {
		// For example, a closest distance of 30 misses the 25 bound but is under 37.5
		// (RADIUS-12.5), so it scores 5.
		if(closestDistance < 5f) {
			return 50;
		} else if(closestDistance < 10f) {
			return 25;
		} else if(closestDistance < 25.0f) {
			return 10;
		} else if(closestDistance < RADIUS-12.5f) {
			return 5;
		} else {
			return 0;
		}
	}

	string GetFeedbackText() {
		int score = GetScore();
		if(score == 50) {
			return "[FFFF88]" + score;
		} else if(score == 25) {
			return "[FF8888]" + score;
		} else if(score == 10) {
			return "[8888FF]" + score;
		} else if(score == 5) {
			return "[FFFFFF]" + score;
		} else {
			return string.Empty;
		}
	}

	float GetTouchDistanceFromCenter() {
		Vector2 delta = UIDisplay.GetLastTouchPositionInUISpace() - new Vector2(transform.localPosition.x, transform.localPosition.y);
		return delta.magnitude;
	}
}
