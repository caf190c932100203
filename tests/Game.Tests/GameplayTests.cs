/*
 * Runs the gameplay components against the simulated engine and checks their results with worked
 * numbers: the timer counting down and up, spline index and position wrapping, flick measurements
 * in inches and viewport units, and the net damping a ball. Most tests build the startup scene or
 * create single components through SceneBuilder. They then advance simulated time with Engine.Run
 * or Engine.Frame and assert on the resulting state. Each test sets up its own objects and shares
 * no state with the others.
 */
using System.Collections.Generic;
using Play;
using SelneRa;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class GameplayTests : SceneTest
    {
        [Fact]
        public void TimerCountsDownToZeroAndStampsMinutesAndSeconds()
        {
            SceneBuilder.BuildStartup();
            Timer timer = SceneBuilder.Create<Timer>("Timer");
            timer.countDown = true;
            timer.startTime = 65.3f;
            timer.StartTimer();
            // Half a second takes 65.3 down to 64.8, which the stamp shows as whole minutes and
            // seconds, "01:04".
            Engine.Run(0.5f);
            Assert.Equal("01:04", timer.timeStamp);
            // Another 65 s passes zero, so the timer must stop counting and never report a
            // positive time.
            Engine.Run(65f);
            Assert.False(timer.count);
            Assert.True(timer.time <= 0f);
        }

        [Fact]
        public void TimerCountingUpCompletesOnceAtItsTarget()
        {
            SceneBuilder.BuildStartup();
            Timer timer = SceneBuilder.Create<Timer>("Timer");
            List<float> completed = new List<float>();
            // Each completion adds the time it was reported at, so a duplicate completion would
            // show up as a second entry.
            timer.OnComplete += completed.Add;
            timer.StartTimer(2f);
            // Running a second past the 2 s target checks that completion fires only once and does
            // not repeat after it.
            Engine.Run(3f);
            Assert.Single(completed);
            // The completion time may overshoot the target by at most one step, here up to 0.05 s.
            Assert.InRange(completed[0], 2f, 2.05f);
            Assert.Equal(1f, timer.normalizedTime, 1);
        }

        [Fact]
        public void SplineWrapsIndicesAndPositions()
        {
            // Indices wrap modulo the count in both directions: -1 gives 4, 7 gives 2, and -5
            // gives 0 rather than 5.
            Assert.Equal(4, SplineUtil.WrapIndex(-1, 5));
            Assert.Equal(2, SplineUtil.WrapIndex(7, 5));
            Assert.Equal(0, SplineUtil.WrapIndex(-5, 5));
            // Loop and Repeat fold into [0, length): -2.5 becomes 7.5 and 23 becomes 3.
            Assert.Equal(7.5f, SplineUtil.WrapPosition(BaseSpline.SplineWrapMode.Loop, -2.5f, 10f));
            Assert.Equal(3f, SplineUtil.WrapPosition(BaseSpline.SplineWrapMode.Repeat, 23f, 10f));
            // PingPong reflects off the end, so 13 becomes 10 - 3 = 7. The value -13 gives the
            // same 7, which shows negative positions mirror their positive ones.
            Assert.Equal(7f, SplineUtil.WrapPosition(BaseSpline.SplineWrapMode.PingPong, 13f, 10f));
            Assert.Equal(7f, SplineUtil.WrapPosition(BaseSpline.SplineWrapMode.PingPong, -13f, 10f));
            // Clamping pins an index past the end to the last valid one, count - 1 = 4.
            Assert.Equal(4, SplineUtil.ClampIndex(9, 5));
        }

        [Fact]
        public void FlickMeasuresHeadingAndLastStepInInches()
        {
            // A 160-pixel-per-inch screen makes the inch values below exact.
            Engine.SetScreen(1280, 720, 160f);
            FlickData flick = new FlickData();
            // With no data points the last step must be zero rather than throw.
            Assert.Equal(Vector2.zero, flick.LastScreenInches);
            foreach (float x in new[] { 0f, 10f, 330f })
            {
                flick.dataPoints.Add(new FlickDataPoint(new Vector3(x, 0f, 0f), new Vector3(x / 1280f, 0f, 0f)));
            }
            // The last step is 330 - 10 = 320 px, and 320 / 160 = 2 inches.
            Assert.Equal(new Vector2(2f, 0f), flick.LastScreenInches);
            // 340 / 3 is the sum of the three x positions, 0 + 10 + 330, divided by the point
            // count.
            Assert.Equal(new Vector3(340f / 3f, 0f, 0f), flick.ScreenHeading);
            // The viewport x values are pixel x / 1280, so the last delta is 320 / 1280 = 0.25.
            Assert.Equal(new Vector3(0.25f, 0f, 0f), flick.LastViewportDelta);
        }

        [Fact]
        public void NetDampsABallThatHitsIt()
        {
            Net net = SceneBuilder.Create<Net>("Net");
            // A multiplier of 0.5 means a ball moving at 10 along z should leave the net at 5.
            net.multiplier = 0.5f;
            net.gameObject.AddComponent<BoxCollider>();
            net.transform.position = new Vector3(0f, 0f, 2f);
            Rigidbody ball = SceneBuilder.Create<Rigidbody>("Ball");
            ball.gameObject.AddComponent<BoxCollider>();
            // Gravity is off so that only the net collision changes the velocity.
            ball.useGravity = false;
            ball.velocity = new Vector3(0f, 0f, 10f);
            Engine.Run(0.2f);
            Assert.Equal(5f, ball.velocity.z, 3);
        }

        [Fact]
        public void BallKeepsAFractionOfItsSpeedOffTheNetAndResetsToItsStart()
        {
            GameObject netObject = new GameObject("Net") { tag = "Net" };
            netObject.AddComponent<BoxCollider>();
            netObject.transform.position = new Vector3(0f, 0f, 2f);
            Ball ball = SceneBuilder.Create<Ball>("Ball");
            Rigidbody body = ball.gameObject.AddComponent<Rigidbody>();
            ball.gameObject.AddComponent<BoxCollider>();
            body.useGravity = false;
            body.velocity = new Vector3(0f, 0f, 10f);
            Engine.Run(0.2f);
            // A ball tagged against the "Net" object keeps 0.15 of its speed, 10 → 1.5.
            Assert.Equal(1.5f, body.velocity.z, 3);
            // Reset must return the ball to where it was created, the origin here, and clear its
            // velocity.
            ball.Reset();
            Assert.Equal(Vector3.zero, ball.transform.position);
            Assert.Equal(Vector3.zero, body.velocity);
        }

        [Fact]
        public void ThrowFootBallLaunchesTheBallAlongTheClickRay()
        {
            Camera camera = SceneBuilder.Create<Camera>("Main Camera");
            // The "MainCamera" tag is set so the thrower can find this camera to cast its click
            // ray.
            camera.tag = "MainCamera";
            ThrowFootBall thrower = SceneBuilder.Create<ThrowFootBall>("Thrower");
            thrower.football.useGravity = false;
            // One frame runs first so the thrower's setup is done before the pointer press.
            Engine.Frame();
            Engine.Pointer(new Vector2(640f, 360f), TouchPhase.Began);
            Engine.Run(0.1f);
            Assert.True(thrower.football.velocity.z > 0f);
            // No x velocity means the launch follows the ray's direction with no sideways drift.
            Assert.Equal(0f, thrower.football.velocity.x, 3);
        }
    }
}
