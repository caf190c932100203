/*
 * Exercises gameplay scene components one at a time: shadows, movers, cameras, viewport fitting,
 * scene setters, a material flipper, saturation, trail killers, debug rows and the GameManager
 * singleton. Each test builds its objects with SceneBuilder.Create, whose optional callback adds
 * extra components at creation. It then advances Engine.Frame or Engine.Run and compares
 * transforms, renderer flags or material values with fixed expectations. The numbers in the
 * asserts are worked out from the positions, speeds and sizes set just before them.
 */
using Play;
using SelneRa.DebugPerformance;
using SelneRa.Gameplay;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.Rendering;
using Xunit;

namespace Game.Tests
{
    public class SceneComponentTests : SceneTest
    {
        [Fact]
        public void ShadowsFollowTheirTargetsOnTheGround()
        {
            // The MeshRenderer comes from the creation callback, so the blob has a renderer to
            // hide later.
            BlobShadow blob = SceneBuilder.Create<BlobShadow>("Blob", null, b => b.gameObject.AddComponent<MeshRenderer>());
            Renderer blobRenderer = blob.GetComponent<Renderer>();
            TrackingShadow tracking = SceneBuilder.Create<TrackingShadow>("Tracking");
            // The tracking shadow follows a Rigidbody on the blob's own target, so both shadows
            // read one object; gravity is off so it stays where it is placed.
            tracking.trackingTarget = blob.target.gameObject.AddComponent<Rigidbody>();
            tracking.trackingTarget.useGravity = false;
            blob.target.position = new Vector3(3f, 2f, 4f);
            Engine.Frame();
            // The blob drops straight to the ground plane under its target, so (3,2,4) projects to
            // (3,0,4); the tracking shadow keeps the target's x and z at height 7.
            Near(new Vector3(3f, 0f, 4f), blob.transform.position);
            Near(new Vector3(3f, 7f, 4f), tracking.transform.position);
            // After the body sleeps and is moved to the origin, the tracking shadow must stay at
            // its last place.
            tracking.trackingTarget.Sleep();
            tracking.trackingTarget.position = Vector3.zero;
            // Destroying the target must make the blob hide its renderer.
            Object.Destroy(blob.target.gameObject);
            Engine.Run(0.1f);
            Assert.False(blobRenderer.enabled);
            Near(new Vector3(3f, 7f, 4f), tracking.transform.position);
        }

        [Fact]
        public void MoversSpinSwingAndStayPut()
        {
            SmoothSpin spin = SceneBuilder.Create<SmoothSpin>("Spin");
            spin.rotationAxis = Vector3.up;
            // 90 degrees per second around the up axis.
            spin.angularVelocity = 90f;
            BackAndForth mover = SceneBuilder.Create<BackAndForth>("Mover");
            mover.gameObject.AddComponent<Rigidbody>().useGravity = false;
            mover.distanceLeft = 2f;
            mover.moveTime = 1f;
            StickToPosition stick = SceneBuilder.Create<StickToPosition>("Stick");
            stick.transform.position = new Vector3(1f, 1f, 1f);
            Engine.Frame();
            // After one frame the mover stands distanceLeft to the left, at x = −2.
            Near(new Vector3(-2f, 0f, 0f), mover.transform.position);
            stick.transform.position = Vector3.zero;
            Engine.Run(0.5f);
            // StickToPosition puts the object back at its start position, (1,1,1), after it was
            // moved to the origin.
            Near(new Vector3(1f, 1f, 1f), stick.transform.position);
            // Half of moveTime, 0.5 s, brings the mover from −2 back to the origin.
            Near(Vector3.zero, mover.transform.position);
            // The spin ran for the first frame plus 0.5 s; one frame counts 1/30 s here, so 90 ×
            // (0.5 + 1/30) = 48 degrees, checked to one decimal.
            Assert.Equal(90f * (0.5f + 1f / 30f), spin.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void CamerasLookAtAndFrameTheirTargets()
        {
            LookatBall looker = SceneBuilder.Create<LookatBall>("Looker");
            looker.ball.position = new Vector3(10f, 0f, 0f);
            PrototypeCameraTarget rig = SceneBuilder.Create<PrototypeCameraTarget>("Rig");
            rig.targetB.position = new Vector3(0f, 0f, 8f);
            rig.lookAtTarget.position = new Vector3(0f, 0f, 20f);
            Engine.Frame();
            // The ball at (10,0,0) lies straight along +x from the looker, so its forward becomes
            // Vector3.right.
            Near(Vector3.right, looker.transform.forward);
            // The rig sits halfway to targetB, so (0,0,8) gives (0,0,4).
            Near(new Vector3(0f, 0f, 4f), rig.transform.position);
            rig.maxDistanceFromTargetA = 3f;
            rig.targetB.position = new Vector3(0f, 0f, 30f);
            Engine.Frame();
            // After a maximum distance of 3 is set and targetB moves to z = 30, the rig is
            // expected to stay at (0,0,4) rather than move to the midpoint z = 15.
            Near(new Vector3(0f, 0f, 4f), rig.transform.position);
        }

        [Fact]
        public void ViewportCameraFitsTheRectBetweenItsCorners()
        {
            // A 1000×800 screen with orthographic size 400 shows 800 units of height and 1000 of
            // width, so one world unit maps to one pixel.
            Engine.SetScreen(1000, 800);
            Camera main = SceneBuilder.Create<Camera>("Main");
            main.orthographic = true;
            main.orthographicSize = 400f;
            main.tag = "MainCamera";
            UIViewport viewport = SceneBuilder.Create<UIViewport>("Clip");
            // sourceCamera is null, so the expected rect below is worked out from the main
            // camera's view.
            viewport.sourceCamera = null;
            viewport.topLeft.position = new Vector3(-400f, 200f, 0f);
            viewport.bottomRight.position = new Vector3(0f, -200f, 0f);
            Engine.Frame();
            Rect rect = viewport.GetComponent<Camera>().rect;
            // Worked rect: x = (−400 + 500) / 1000 = 0.1, y = (−200 + 400) / 800 = 0.25, width =
            // 400 / 1000 = 0.4, height = 400 / 800 = 0.5, each within 1e-4.
            Assert.Equal(new[] { 0.1f, 0.25f, 0.4f, 0.5f }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Mathf.Abs(a - b) < 1e-4f);
            // The viewport camera's orthographic size is expected to be 0.5, to three decimals.
            Assert.Equal(0.5f, viewport.GetComponent<Camera>().orthographicSize, 3);
        }

        [Fact]
        public void SceneSettersApplyAndUndoTheirSettings()
        {
            // Kept to check that destroying the setter puts back the scene's earlier value.
            Color before = RenderSettings.ambientLight;
            AmbientLightSetter light = SceneBuilder.Create<AmbientLightSetter>("Light");
            light.ambientLight = Color.red;
            HideOnPlay helper = SceneBuilder.Create<HideOnPlay>("Helper");
            Renderer helperRenderer = helper.gameObject.AddComponent<MeshRenderer>();
            SecondaryLogoController logo = SceneBuilder.Create<SecondaryLogoController>("Logo");
            // The logo is inactive right after creation, before any frame runs.
            Assert.False(logo._Logo.activeSelf);
            Engine.Frame();
            // One frame applies the red ambient light and hides the helper's renderer.
            Assert.Equal(Color.red, RenderSettings.ambientLight);
            Assert.False(helperRenderer.enabled);
            Object.Destroy(light.gameObject);
            Engine.Frame();
            // Destroying the setter must restore the earlier ambient light.
            Assert.Equal(before, RenderSettings.ambientLight);
        }

        [Fact]
        public void FlipperLandsOnTheFinalMaterialAndCallsBack()
        {
            RendererMaterialsFlipper flipper = SceneBuilder.Create<RendererMaterialsFlipper>("Reel");
            // Two materials to flip between; null shaders are enough because only names are
            // compared.
            flipper._MatTextureMapping = new RendererMaterialsFlipper.MaterialTextureMapping
            {
                _Renderer = flipper.gameObject.AddComponent<MeshRenderer>(),
                _Materials = new[] { new Material((Shader)null) { name = "a" }, new Material((Shader)null) { name = "b" } }
            };
            object stopped = null;
            flipper.OnFlippingStopped = data => stopped = data;
            flipper.Play();
            Engine.Run(1f);
            // After a second of flipping, the flipper is told to slow down and stop on the win
            // material, passing prize to the callback.
            flipper.StopAfterSlowingDown(new Material((Shader)null) { name = "win" }, "prize");
            Engine.Run(1.4f);
            // 1.4 s after the stop request the callback has not run; by 2.4 s it has, so the
            // slowdown ends between those times.
            Assert.Null(stopped);
            Engine.Run(1f);
            Assert.Equal("prize", stopped);
            // The renderer's shared material ends as the one passed to StopAfterSlowingDown.
            Assert.Equal("win", flipper._MatTextureMapping._Renderer.sharedMaterial.name);
        }

        [Fact]
        public void SaturationFadesItsMaterialsToTheInvertedAmount()
        {
            Saturation saturation = SceneBuilder.Create<Saturation>("Pitch");
            Material grass = new Material((Shader)null);
            saturation.saturationMaterial = new[] { grass };
            // An amount of 0.3 becomes 1 − 0.3 = 0.7 on the material, and the field itself reads
            // 0.7 afterwards.
            saturation.saturationAmount = 0.3f;
            Engine.Run(0.5f);
            Assert.Equal(0.7f, grass.GetFloat("_Saturation"), 3);
            Assert.Equal(0.7f, saturation.saturationAmount, 3);
        }

        [Fact]
        public void TrailKillerClearsItsTrails()
        {
            // The killer's own TrailRenderer is added at creation, so it is among the trails
            // KillFx clears.
            FxLoopTrailKiller killer = SceneBuilder.Create<FxLoopTrailKiller>("Fx", null, f => f.gameObject.AddComponent<TrailRenderer>());
            killer.particleSystems = new[] { killer.gameObject.AddComponent<ParticleSystem>() };
            killer.particleSystems[0].time = 2f;
            // This trail is parented only after creation and must keep its default time of 5 after
            // KillFx.
            TrailRenderer late = new GameObject("Late").AddComponent<TrailRenderer>();
            late.transform.SetParent(killer.transform);
            killer.KillFx();
            Assert.Equal(0f, killer.GetComponent<TrailRenderer>().time);
            // KillFx also resets each listed particle system's time, here from 2 to 0.
            Assert.Equal(0f, killer.particleSystems[0].time);
            Assert.Equal(5f, late.time);
        }

        [Fact]
        public void KilledTrailsGetTheirLengthBackOnTheNextFrame()
        {
            FxLoopTrailKiller killer = SceneBuilder.Create<FxLoopTrailKiller>("Fx", null, f => f.gameObject.AddComponent<TrailRenderer>());
            // An empty particle list: KillFx must work with no particle systems.
            killer.particleSystems = new ParticleSystem[0];
            killer.KillFx();
            Engine.Frame();
            // One frame later the killed trail's time is back to 5.
            Assert.Equal(5f, killer.GetComponent<TrailRenderer>().time);
        }

        [Fact]
        public void DebugRowsShowAndSwitchARendererAndAScript()
        {
            SceneRenderer row = SceneBuilder.Create<SceneRenderer>("RendererRow");
            Renderer target = new GameObject("Crowd").AddComponent<MeshRenderer>();
            row.Init(target);
            // The row label is the renderer's object name followed by its material count.
            Assert.Equal("Crowd 1 mats", row._Name.text);
            row.OnChangeCastShadows();
            row.OnChangeState();
            // Toggling cast shadows and the object state turns those buttons red; the
            // receive-shadows button, left alone, stays white.
            Assert.Equal(Color.red, row._CastShadowsBtn.color);
            Assert.Equal(Color.red, row._GameObjectBtn.color);
            Assert.Equal(Color.white, row._ReceiveShadowsBtn.color);
            SceneScript scriptRow = SceneBuilder.Create<SceneScript>("ScriptRow");
            GameManager manager = SceneBuilder.Create<GameManager>("Manager");
            scriptRow.Init(manager);
            // The script row label joins the object name and the component's full type name with a
            // dash.
            Assert.Equal("Manager-SelneRa.Gameplay.GameManager", scriptRow._Name.text);
            scriptRow.OnChangeEnableState();
            // Switching the enable state disables the GameManager component itself.
            Assert.False(manager.enabled);
            Assert.Equal(Color.red, scriptRow._GameObjectBtn.color);
        }

        [Fact]
        public void OnlyTheFirstGameManagerStays()
        {
            GameManager first = SceneBuilder.Create<GameManager>("First");
            // The mode is set on the first manager before the second exists.
            first.Mode = GameMode.KOTournament;
            GameManager second = SceneBuilder.Create<GameManager>("Second");
            Engine.Frame();
            // The first manager stays the instance, and its mode is the current one.
            Assert.Same(first, GameManager.Instance);
            Assert.Equal(GameMode.KOTournament, GameManager.CurrentMode);
            // Compared with == null because Unity's equality treats a destroyed object as null;
            // the second manager must have been destroyed.
            Assert.True(second == null);
        }
    }
}
