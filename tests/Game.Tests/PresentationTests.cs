/*
 * Checks small presentation components one at a time: a goal marker's alpha fade, billboard ad
 * rotation, the VU meter's decibel reading, the UTF-8 checker, animator state events and a goalie
 * clip event. Each test creates only the objects it needs, through SceneBuilder or plain
 * GameObjects. It advances simulated time with Engine.Run or Engine.Frame, then reads back
 * material, texture, audio or callback results. Static state shared between instances, such as the
 * billboard pattern and the event delegates, is reset or unsubscribed inside the test that sets
 * it.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Play;
using Unicode;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class PresentationTests : SceneTest
    {
        [Fact]
        public void GoalMarkerFadesInHoldsAndFadesOut()
        {
            // A MeshRenderer is added after creation because Alpha reads the tint from the
            // renderer's material.
            GoalVisualizerAnimation marker = SceneBuilder.Create<GoalVisualizerAnimation>("Marker");
            marker.gameObject.AddComponent<MeshRenderer>();
            Engine.Run(0.1f);
            // The precision argument rounds both values to one decimal, so any alpha near 0.3
            // passes. Timeline: about a third faded in at 0.1 s, fully visible at 0.4 s, near a
            // third again at 0.9 s and gone at 1.1 s.
            Assert.Equal(0.33f, Alpha(marker), 1);
            Engine.Run(0.3f);
            Assert.Equal(1f, Alpha(marker));
            Engine.Run(0.5f);
            Assert.Equal(0.33f, Alpha(marker), 1);
            Engine.Run(0.2f);
            Assert.Equal(0f, Alpha(marker));
        }

        private static float Alpha(Component c)
        {
            // Reads the alpha of the renderer's _TintColor property.
            return c.GetComponent<Renderer>().material.GetColor("_TintColor").a;
        }

        [Fact]
        public void BillboardsShowTheConfiguredAdsInTurn()
        {
            // The pattern and its position are shared by every cycler (the play scene's stadium has one): start afresh.
            typeof(BillboardCycler).GetField("pattern", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The position restarts from 0 along with the pattern, so the first frame's assignment
            // below is predictable.
            typeof(BillboardCycler).GetField("lastIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            BillboardConfig config = ScriptableObject.CreateInstance<BillboardConfig>();
            config.textures = new[] { Ad("a"), Ad("b"), Ad("c") };
            GameObject go = new GameObject("Stadium");
            BillboardCycler cycler = go.AddComponent<BillboardCycler>();
            cycler.mode = BillboardCycler.Mode.PreconfigPattern;
            cycler.config = config;
            Renderer first = new GameObject("Board1").AddComponent<MeshRenderer>();
            Renderer second = new GameObject("Board2").AddComponent<MeshRenderer>();
            // Board3 sits in the first group with Board1, so both must show the same ad.
            Renderer shared = new GameObject("Board3").AddComponent<MeshRenderer>();
            cycler.billboardGroups = new[]
            {
                new BillboardCycler.BillboardAdGroup { billboards = new[] { first, shared } },
                new BillboardCycler.BillboardAdGroup { billboards = new[] { second } }
            };
            // After the first frame the two groups show consecutive ads, b and c; one cycle moves
            // each back by one, to a and b.
            Engine.Frame();
            Assert.Equal("b", Shown(first));
            Assert.Equal("b", Shown(shared));
            Assert.Equal("c", Shown(second));
            cycler.CycleBillboards();
            Assert.Equal("a", Shown(first));
            Assert.Equal("b", Shown(second));
        }

        private static Texture2D Ad(string name)
        {
            // Only the name matters, because Shown reports which texture a board uses by its name.
            return new Texture2D(1, 1) { name = name };
        }

        private static string Shown(Renderer r)
        {
            return r.materials[0].GetTexture("_MainTex").name;
        }

        [Fact]
        public void VuMeterReportsTheLoudestPostedSampleInDecibels()
        {
            VUController controller = SceneBuilder.Create<VUController>("Listener");
            controller.gameObject.AddComponent<AudioListener>();
            VUMeter meter = SceneBuilder.Create<VUMeter>("Crowd");
            AudioSource source = meter.gameObject.AddComponent<AudioSource>();
            // A clip of 4096 samples at 44100 Hz with only three samples set; looping keeps it
            // playing through the 0.25 s run.
            source.clip = AudioClip.Create("cheer", 4096, 1, 44100, false);
            source.clip.SetData(new[] { 0.1f, 0.5f, -0.3f }, 0);
            source.loop = true;
            source.Play();
            Engine.Run(0.25f);
            // −6.02 is 20·log10(0.5): the reading follows the largest magnitude, 0.5, not the 0.1
            // or −0.3 samples, compared to two decimals.
            Assert.Equal(-6.02f, controller.decibelLevelMeter, 2);
        }

        [Fact]
        public void Utf8CheckerAcceptsValidTextAndRejectsOverlongForms()
        {
            Utf8Checker checker = new Utf8Checker();
            // Mixed plain letters, a multi-byte symbol and an accented letter must pass; each byte
            // array after it must fail.
            Assert.True(checker.IsUtf8(new MemoryStream(Encoding.UTF8.GetBytes("Gol! ⚽ café"))));
            Assert.False(checker.IsUtf8(new MemoryStream(new byte[] { 0x41, 0xC0, 0xAF })));
            Assert.False(checker.IsUtf8(new MemoryStream(new byte[] { 0xE0, 0x80, 0xAF })));
            Assert.False(checker.IsUtf8(new MemoryStream(new byte[] { 0xF4, 0x90, 0x80, 0x80 })));
            string file = Path.Combine(DataPath, "names.txt");
            Directory.CreateDirectory(DataPath);
            // File.WriteAllText writes UTF-8 without a byte-order mark, so Check must accept plain
            // UTF-8 files.
            File.WriteAllText(file, "Zoë");
            Assert.True(checker.Check(file));
        }

        [Fact]
        public void Utf8CheckerRejectsEncodedSurrogates()
        {
            Assert.False(new Utf8Checker().IsUtf8(new MemoryStream(new byte[] { 0x41, 0xED, 0xA0, 0x80 })));
        }

        [Fact]
        public void StateMachineEventsReachListenersAsStatesChange()
        {
            Animator animator = SceneBuilder.Create<Animator>("Goalie");
            // The behaviour is attached before Play so the enter and exit events fire for both
            // states.
            animator.AddBehaviour(ScriptableObject.CreateInstance<CGStateMachineBehaviour>());
            string log = "";
            CGStateMachineBehaviour.OnStateEnterEvent = (a, info, layer) => log += "enter " + (info.IsName("Dive") ? "Dive;" : "Idle;");
            CGStateMachineBehaviour.OnStateExitEvent = (a, info, layer) => log += "exit;";
            animator.Play("Idle");
            animator.Play("Dive");
            // Going from Idle to Dive must exit Idle before entering Dive, which gives exactly
            // this order.
            Assert.Equal("enter Idle;exit;enter Dive;", log);
            // The events are static, so they are cleared to keep later tests from appending to
            // this log.
            CGStateMachineBehaviour.OnStateEnterEvent = null;
            CGStateMachineBehaviour.OnStateExitEvent = null;
        }

        [Fact]
        public void GoalieAnimationEndIsAnnouncedFromTheClipEvent()
        {
            GoalieAnimationEventAnnouncer goalie = SceneBuilder.Create<GoalieAnimationEventAnnouncer>("Goalie");
            Animation animation = goalie.gameObject.AddComponent<Animation>();
            AnimationClip dive = new AnimationClip { name = "Dive", length = 0.5f };
            // An event at the clip's end calls AnimationDone, which is expected to raise
            // OnAnimationComplete.
            dive.AddEvent(new AnimationEvent { functionName = "AnimationDone", time = 0.5f });
            animation.AddClip(dive, "Dive");
            int done = 0;
            System.Action count = () => done++;
            GoalieAnimationEventAnnouncer.OnAnimationComplete += count;
            animation.Play("Dive");
            // At 0.3 s the event set for 0.5 s has not fired; after a further 0.5 s it has fired
            // exactly once and the clip has stopped.
            Engine.Run(0.3f);
            Assert.Equal(0, done);
            Engine.Run(0.5f);
            // Unsubscribed before asserting so later tests do not raise this counter.
            GoalieAnimationEventAnnouncer.OnAnimationComplete -= count;
            Assert.Equal(1, done);
            Assert.False(animation.isPlaying);
        }
    }
}
