/*
 * Opens the debug performance panels on the startup scene through GameHost clicks, then checks the
 * rows each panel lists and what its buttons switch. GameObject.Find returns only active objects,
 * so a null after a click shows that the object was switched off.
 */
using System.IO;
using System.Linq;
using Play;
using SelneRa.DebugPerformance;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DebugPerformanceTests : SceneTest
    {
        /// <summary>
        /// The host's command output goes to a StringWriter that no test reads.
        /// </summary>
        private readonly GameHost mHost = new GameHost(new StringWriter());

        public DebugPerformanceTests()
        {
            SceneBuilder.BuildStartup();
            Engine.Frame();
        }

        /// <summary>Opens the panel by its button and refreshes it; gives the names its rows show.</summary>
        private string[] Open(string button, string panel)
        {
            mHost.Execute("click UIRoot/DebugPerformance/" + button);
            mHost.Execute("click " + panel + "/RefreshButton");
            // Refresh rebuilds the list, so the Text under _ScrollGroup is read only after it.
            return GameObject.Find(panel + "/_ScrollGroup").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        }

        [Fact]
        public void ObjectsPanelListsTheCameraAndItsRowSwitchesItOff()
        {
            Assert.Contains("Camera-Active", Open("Objects", "PfUiSceneObjects"));
            mHost.Execute("click PfUiSceneObjects/_ScrollGroup/Camera/_Name");
            Assert.Null(GameObject.Find("UIRoot/Camera"));
            // The row's label flips from Active to InActive along with the object it names.
            Assert.Equal("Camera-InActive", GameObject.Find("PfUiSceneObjects/_ScrollGroup/Camera/_Name").GetComponent<Text>().text);
        }

        [Fact]
        public void RenderersPanelFiltersSkinnedRenderersAndSwitchesShadowsOfTheListedOnes()
        {
            string[] rows = Open("Renderers", "PfUiSceneObjects-Renderers");
            Assert.Contains("shirtRenderer 1 mats", rows);
            Assert.Contains("shortsRenderer 1 mats", rows);
            mHost.Execute("click PfUiSceneObjects-Renderers/_ScrollGroup/shirtRenderer/_GameObjectBtn");
            Assert.Null(GameObject.Find("LockerRoom/_Mannequin/shirtRenderer"));

            mHost.Execute("click PfUiSceneObjects-Renderers/ReceiveShadowsAllButton");
            Mannequin mannequin = Object.FindObjectOfType<Mannequin>();
            // Receive-shadows-all turns receiveShadows off on the listed renderers, shorts
            // included.
            Assert.False(mannequin.shortsRenderer.receiveShadows);

            // Turning the skinned-renderer toggle off and refreshing drops shortsRenderer from the
            // list.
            Object.FindObjectOfType<SceneRenderers>()._SMRToggle.isOn = false;
            mHost.Execute("click PfUiSceneObjects-Renderers/RefreshButton");
            Assert.DoesNotContain(GameObject.Find("PfUiSceneObjects-Renderers/_ScrollGroup").GetComponentsInChildren<Text>(), t => t.text.StartsWith("shortsRenderer"));
        }

        [Fact]
        public void ScriptsPanelSkipsDebugScriptsAndDisablesAllListed()
        {
            string[] rows = Open("Scripts", "PfUiSceneObjects-Scripts");
            Assert.Contains("JerseyManager-JerseyManager", rows);
            // Rows for the console, the debug panel itself and names containing -UI are left out.
            Assert.DoesNotContain(rows, r => r.Contains("Console") || r.Contains("DebugPerformance") || r.Contains("-UI"));

            mHost.Execute("click PfUiSceneObjects-Scripts/_EnableAllBtn");
            // Despite its name, _EnableAllBtn switches the listed scripts off.
            Assert.False(JerseyManager.Instance.enabled);
        }

        [Fact]
        public void CamerasPanelSwitchesEveryCameraAtOnce()
        {
            Assert.Equal(new[] { "cam", "Camera", "Main Camera" }, Open("Cameras", "PfUiSceneObjects-Cameras"));
            // StateAllButton switches every listed camera at once; two of them are checked by
            // path.
            mHost.Execute("click PfUiSceneObjects-Cameras/StateAllButton");
            Assert.Null(GameObject.Find("UIRoot/Camera"));
            Assert.Null(GameObject.Find("Stadium/Main Camera"));
        }
    }
}
