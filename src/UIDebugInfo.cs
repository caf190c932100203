/*
 * Debug overlay that keeps a single instance across scene loads and, every few frames, writes the
 * frame rate, exception count, quality level, an optional prefetch status and the current scenario
 * into a text field. It can be dragged, and its text colour cycles through a palette.
 */
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SelneRa;

public class UiDebugInfo : MonoBehaviour
{
    public Color[] _Colors = { Color.white, Color.red, Color.green, Color.blue };
    public Text _Text;
    public Transform _DragItem;
    public int _SkipFrames = 5;

    private int mIndex;
    private int mFrameCount;
    /// <summary>
    /// Static, so only the first instance to start survives; later copies destroy themselves in
    /// Start.
    /// </summary>
    private static bool mCreated = false;
    private string mScenarioName;

    void Start()
    {
        if (mCreated == false)
        {
            mCreated = true;
            GameObject.DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Only the persistent copy subscribes; it lives for the whole run, so these are never removed.
        ScenarioLogic.OnScenarioStart += HandleScenarioStarted;

        MatchLogic.OnDeinit += () => { mScenarioName = null; };

        // The object starts hidden after setup; Update only runs once something activates it.
        gameObject.SetActive(false);
    }

    void Update()
    {
        mFrameCount++;

        // With _SkipFrames at 5 the text is rebuilt on every fifth frame; a value of 0 or 1
        // rebuilds it every frame.
        if (mFrameCount >= _SkipFrames)
        {
            mFrameCount = 0;

            StringBuilder sf = new StringBuilder();
            sf.AppendLine("FPS : " + QualityManager.pFrameRate);
            sf.AppendLine("Excpt : " + LogConsole.pNumExceptions);
            sf.AppendLine("QLT : " + QualitySettings.names[QualitySettings.GetQualityLevel()]);

            if (!PlatformUtilities.IsLocalBuild())
            {
                sf.AppendLine("BL : " + UiPrefetchManager.GetStatus());
            }

            if (mScenarioName != null)
            {
                sf.AppendLine(mScenarioName);
            }

            if (_Text != null)
            {
                _Text.text = sf.ToString();
            }
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        _DragItem.position = Input.mousePosition;
    }

    public void ChangeColor()
    {
        mIndex++;

        // Wraps back to the first colour; for example with four colours the index goes 1, 2, 3, 0.
        if (mIndex >= _Colors.Length)
        {
            mIndex = 0;
        }
        _Text.color = _Colors[mIndex];
    }

    void HandleScenarioStarted(string scenario, bool isClimax)
    {
        mScenarioName = "Scn: " + scenario;
    }
}
