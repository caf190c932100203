/*
 * Checks that TimeController keeps its own clock running while Unity's time scale is zero, and
 * that a second controller never replaces the first as the shared instance.
 */
using Play;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class TimeControllerTests : SceneTest
    {
        [Fact]
        public void KeepsCountingWhileTheGameIsPaused()
        {
            SceneBuilder.BuildStartup();
            Engine.Run(1f);
            Time.timeScale = 0f;
            Engine.Run(1f);
            // One second at normal scale plus one second at zero scale must read as two seconds.
            // Each step still advances the controller by one engine frame of 1/30 s.
            Assert.Equal(2f, TimeController.time, 2);
            Assert.Equal(1f / 30f, TimeController.deltaTime, 3);
        }

        [Fact]
        public void ASecondInstanceIsRefused()
        {
            TimeController first = SceneBuilder.Create<TimeController>("First");
            SceneBuilder.Create<TimeController>("Second");
            Assert.Same(first, TimeController.Instance);
        }
    }
}
