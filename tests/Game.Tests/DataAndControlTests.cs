/*
 * Checks small data and control pieces on their own: a stage table deserialized from XML, integer
 * and float ranges, a player controller and a UI marker built by SceneBuilder, and match, gesture
 * and kick data read from untyped JSON or printed. Engine's axes, buttons, frames and screen size
 * are set by hand, so every asserted value follows from the frames and seconds run.
 */
using System.IO;
using System.Xml.Serialization;
using Play;
using SelneRa;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
    public class DataAndControlTests : SceneTest
    {
        [Fact]
        public void StageTableLooksUpStagesByIdAndByStage()
        {
            const string xml = "<StageDataBase><StageData><Stage>TUILLA</Stage><DisplayName>Tuilla</DisplayName>"
                + "<NextStage>JAPAN</NextStage></StageData><StageData><Stage>JAPAN</Stage><DisplayName>Tokyo</DisplayName></StageData></StageDataBase>";
            StageDatabase table = (StageDatabase)new XmlSerializer(typeof(StageDatabase)).Deserialize(new StringReader(xml));
            Assert.Equal(Stage.JAPAN, table.GetStageDataFromID("TUILLA")._NextStage);
            // Lookup by id matches the stage name exactly: a lowercase name and a number both give
            // null.
            Assert.Null(table.GetStageDataFromID("tuilla"));
            Assert.Null(table.GetStageDataFromID("0"));
            Assert.Equal("Tokyo", table.GetStageDataFromStage(Stage.JAPAN)._DisplayName);
            Assert.Equal("Tuilla", table.GetDisplayName(Stage.TUILLA));
            // A stage with no row gives an empty display name, not null.
            Assert.Equal(string.Empty, table.GetDisplayName(Stage.EURO));
        }

        [Fact]
        public void RangesPickBelowTheirMaximumButAcceptIt()
        {
            IntRange range = new IntRange(2, 4);
            for (int i = 0; i < 50; i++)
            {
                // Fifty draws over 2 to 4 never give 4, so GetRandomValue leaves out the maximum,
                // while IsInRange below still accepts it.
                Assert.InRange(range.GetRandomValue(), 2, 3);
            }
            Assert.True(range.IsInRange(4f));
            Assert.False(range.IsInRange(4.5f));
            Assert.False(new FloatRange { _Min = 1f, _Max = 2f }.IsInRange(0.5f));
        }

        [Fact]
        public void PlayerWalksByTheAxesAndKicksOnFire()
        {
            PlayerControlScript player = SceneBuilder.Create<PlayerControlScript>("Player");
            // With gravity off, the axis is the only thing that moves the player.
            player.GetComponent<Rigidbody>().useGravity = false;
            Engine.SetAxis("Vertical", 1f);
            Engine.Run(1f);
            // One second at Vertical 1 moves the player about 1 along z, checked to one decimal
            // place.
            Assert.Equal(1f, player.transform.position.z, 1);
            Engine.PressButton("Fire1");
            Engine.Frame();
            Assert.True(player.GetComponent<Animator>().GetBool("Kick01"));
            // The kick flag is cleared again within 0.1 s of the press.
            Engine.Run(0.1f);
            Assert.False(player.GetComponent<Animator>().GetBool("Kick01"));
        }

        [Fact]
        public void PlayerKicksOnAPressInAFrameWithoutAPhysicsStep()
        {
            PlayerControlScript player = SceneBuilder.Create<PlayerControlScript>("Player");
            player.GetComponent<Rigidbody>().useGravity = false;
            Engine.PressButton("Fire1");
            // A single 0.01 s frame is enough for the press to set Kick01.
            Engine.Frame(0.01f);
            Assert.True(player.GetComponent<Animator>().GetBool("Kick01"));
        }

        [Fact]
        public void UiMarkerEasesTowardItsTargetOnScreen()
        {
            Engine.SetScreen(800, 600);
            UITransformTracking marker = SceneBuilder.Create<UITransformTracking>("Marker");
            marker.transform.DetachChildren();
            marker.sceneCamera.transform.position = new Vector3(0f, 0f, -10f);
            marker.uiCamera.orthographic = true;
            marker.uiCamera.orthographicSize = 1f;
            marker.target.position = Vector3.zero;
            marker.transform.position = new Vector3(1f, 0f, 0f);
            // One frame closes a quarter of the 1-unit gap to the target, giving x = 0.75; after 3
            // s the marker sits on the target.
            Engine.Frame();
            Assert.Equal(1f - 0.25f, marker.transform.position.x, 3);
            Engine.Run(3f);
            Assert.Equal(0f, marker.transform.position.x, 3);
        }

        [Fact]
        public void MatchProgressAndGestureResultsReadFromUntypedJson()
        {
            var data = (System.Collections.Generic.Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(
                "{\"highScore\":-1,\"matchBalls\":[true,false,true],\"matchID\":7,\"stageID\":2,\"index\":1,\"bagAwarded\":true}");
            MatchInfo match = new MatchInfo();
            match.FromJson(data);
            // A highScore of -1 is read as a uint, so it wraps to 4294967295.
            Assert.Equal(4294967295u, match.highScore);
            Assert.Equal(new[] { true, false, true }, match.matchBalls);
            Assert.True(match.bagAwarded);
            data.Remove("bagAwarded");
            // Without bagAwarded, FromJson throws KeyNotFoundException, so that key must be
            // present.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => match.FromJson(data));
            GestureResult gesture = new GestureResult(JsonFx.Json.JsonReader.Deserialize(
                "{\"percentComplete\":0.5,\"score\":80,\"radius\":3,\"closestDistances\":[1.5,2.25]}"));
            Assert.Equal(0.5f, gesture.percentComplete);
            Assert.Equal(3f, gesture.radius);
            // JSON numbers, whole or not, come out as floats in GestureResult.
            Assert.Equal(new[] { 1.5f, 2.25f }, gesture.closestDistances);
        }

        [Fact]
        public void KickDataPrintsItsFlickAndRefusesAnEmptyOne()
        {
            KickData kick = new KickData { flickData = new FlickData(), isValid = true };
            // With no data points, ToString throws; one point is enough for it to print.
            Assert.ThrowsAny<System.Exception>(() => kick.ToString());
            kick.flickData.dataPoints.Add(new FlickDataPoint(Vector3.zero, Vector3.zero));
            Assert.Contains("IsValid:True", kick.ToString());
        }
    }
}
