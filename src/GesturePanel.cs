using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gesture-tracing mini-game. When shown it takes a shape from _Server and lays a copy of _PointTemplate on each of
/// the shape's points; the points are traced in order while it accepts input. Once every point is hit, or after
/// _TimeLimit seconds, it stops and shows the points' summed score.
/// </summary>
public class GesturePanel : GuiPanel
{
	public enum GesturePanelState
	{
		IDLE,
		ACCEPTING_INPUT,
		COMPLETE,
	}

	public GesturePanelState state = GesturePanelState.IDLE;

	public GestureServer _Server;
	public GesturePoint _PointTemplate;
	public ParticleSystem _PopFx;
	public UILabel _ScoreLabel;
	public float _TimeLimit = 5f;

	private readonly List<GesturePoint> mPoints = new List<GesturePoint>();
	private float mEndTime;

	public int HitCount
	{
		get { return mPoints.FindAll(point => point.wasHit).Count; }
	}

	public bool AllHit
	{
		get { return HitCount == mPoints.Count; }
	}

	public Component GetPopFx(int index)
	{
		return _PopFx;
	}

	protected override void OnShown()
	{
		base.OnShown();
		foreach (GesturePoint point in mPoints)
		{
			Destroy(point.gameObject);
		}
		mPoints.Clear();
		GesturePoint.activeIndex = 0;
		List<Vector2> shape = _Server.Serve().Points;
		for (int i = 0; i < shape.Count; i++)
		{
			GesturePoint point = NGUITools.AddChild(gameObject, _PointTemplate.gameObject).GetComponent<GesturePoint>();
			point.gameObject.SetActive(true);
			point.transform.localPosition = shape[i];
			point.Init(this, i);
			mPoints.Add(point);
		}
		_ScoreLabel.text = string.Empty;
		mEndTime = Time.time + _TimeLimit;
		state = GesturePanelState.ACCEPTING_INPUT;
	}

	public override void Update()
	{
		base.Update();
		if (state == GesturePanelState.ACCEPTING_INPUT && (AllHit || Time.time > mEndTime))
		{
			state = GesturePanelState.COMPLETE;
			int score = 0;
			foreach (GesturePoint point in mPoints)
			{
				score += point.GetScore();
			}
			_ScoreLabel.text = score.ToString();
		}
	}
}
