using System.Collections;
using UnityEngine;
public class ShotRecordPanel : GuiPanel
{
    /// <summary>
    /// The label animations for the number of Shots
    /// </summary>
    public UITweener[] labelAnimateIn, labelAnimateOut;

    /// <summary>
    /// The label for the number of Shots
    /// </summary>
    public UILabel scoreLabel;

    public UILabel scoreLabelDoop;

    public override void Init()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(HandleTimerStartAnimation());
        }
        else
        {
            SelneRa.CGDebug.LogWarning("Panel - Shots not active.");
        }
    }

    public IEnumerator HandleTimerStartAnimation()
    {
        yield return new WaitForSeconds(1f);

        // Intro labels tween in one second after Init, and only if the panel was active when Init
        // ran.
        GuiManager.PlayTweenArray(labelAnimateIn);
    }

    /// <summary>
    /// A running tally of the goals scored out of the Shots for the current match.
    /// </summary>
    public override void Update()
    {
        base.Update();

        // Update Shots
        scoreLabel.text = "[ffffff]" + StageManager.matchStateData.goals + " / " + StageManager.matchStateData.ScenariosPerMatch;
        scoreLabelDoop.text = "[ffffff]" + StageManager.matchStateData.goals + " / " + StageManager.matchStateData.ScenariosPerMatch;
    }
}
