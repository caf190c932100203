/*
 * Runs a transition panel whose visibility follows an in/out animation: Show activates the panel
 * and starts the in animation, Hide only starts the out animation, and the panel is actually
 * hidden when OnTopContainerAnimOut is called. Two flags track whether the in animation is running
 * or finished, so a repeated Show does not restart it and a Show after it finished notifies
 * callers at once.
 */
using UnityEngine;
using SelneRa;

/*
 * Specialized Transisition Panel for DittoVille
 */
public class DVTransitionPanel : GuiPanel
{
    public System.Action OnAnimationInComplete;

    public Anim3D _InOutAnimTrigger;

    bool mIsAnimatingIn = false;
    bool mIsAnimatingInComplete = false;

    public string[] _DescriptionKeys;
    public UILabel _DescrptionLabel;
    
    /// <summary>
    /// Clears both flags so the next Show after deactivation plays the in animation again.
    /// </summary>
    private void OnDisable()
    {
        mIsAnimatingIn = false;
        mIsAnimatingInComplete = false;
    }

    public override void Show(bool animate = true)
    {
        base.Show(animate);

        if (_InOutAnimTrigger != null)
        {
            if (animate && !mIsAnimatingIn)
            {
                mIsAnimatingIn = true;
                _InOutAnimTrigger.Play(_InAnimName);
                
            }
            else if (mIsAnimatingInComplete)
            {
                OnPanelAnimationInComplete();
            }
        }

        if (_DescrptionLabel != null && _DescriptionKeys!=null && _DescriptionKeys.Length>0)
        {
            // Range with int arguments excludes the upper bound, so three keys give an index of 0,
            // 1 or 2.
            int rand = UnityEngine.Random.Range(0,_DescriptionKeys.Length);
            _DescrptionLabel.text = Localization.Get(_DescriptionKeys[rand]);
        }

    }

    public override void Hide(bool animate = true)
    {
        if (_InOutAnimTrigger != null && animate)
        {
            _InOutAnimTrigger.Play(_OutAnimName);
        }
    }

    public void OnTopContainerAnimOut()
    {
        base.Hide(false);
        mIsAnimatingIn = false;
        mIsAnimatingInComplete = false;
    }

    public void OnPanelAnimationInComplete()
    {
        mIsAnimatingInComplete = true;
        if (OnAnimationInComplete != null)
            OnAnimationInComplete();
    }
}
