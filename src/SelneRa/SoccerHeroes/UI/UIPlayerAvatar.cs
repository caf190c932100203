/*
 * Drives a map avatar's appearance through an Animator integer parameter rather than by
 * deactivating the object. Show fires a Reset trigger and sets SetState to the In or Out value,
 * and Update moves from In to Idle once the current layer-0 state has played through. Static
 * helpers forward slot placement and hiding to UIMapAvatarController's player.
 */
namespace SelneRa.SoccerHeroes.UI
{
    using UnityEngine;
    
    public class UIPlayerAvatar : UIMapAvatar
    {
        public const string AnimParamKey_SetState = "SetState";

        /// <summary>
        /// The Idle Anim State value
        /// </summary>
        public int _IdleState = 1;

        /// <summary>
        /// In Anim State value
        /// </summary>
        public int _InState = 0;

        /// <summary>
        /// Out Anim State value
        /// </summary>
        public int _OutState = 2;
        private Animator mAnimator;

        protected Animator pAnimator
        {
            get
            {
                // Looks up the Animator on first use and caches it, so later reads reuse the same
                // reference.
                if (this.mAnimator == null)
                {
                    this.mAnimator = base.GetComponent<Animator>();
                }

                return this.mAnimator;
            }
        }

        protected AnimatorStateInfo pCurrentStateInfo
        {
            get
            {
                return this.pAnimator.GetCurrentAnimatorStateInfo(0);
            }
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // Only the In value advances on its own; Out and Idle stay set until the next Show. A
            // normalizedTime of 1 or more means the current layer-0 state has played once through.
            if (this.pAnimator.GetInteger(AnimParamKey_SetState) == this._InState)
            {
                if (this.pCurrentStateInfo.normalizedTime >= 1)
                {
                    this.pAnimator.SetInteger(AnimParamKey_SetState, this._IdleState);
                }
            }
        }

        /// <summary>
        /// Reset Anim State
        /// </summary>
        private void ResetAnimatorState()
        {
            this.pAnimator.SetTrigger("Reset");
        }

        #region Animations

        /// <summary>
        /// Set Anim State
        /// </summary>
        /// <param name="inState">state</param>
        private void SetAnimatorState(int inState)
        {
            this.ResetAnimatorState();
            this.pAnimator.SetInteger(AnimParamKey_SetState, inState);
        }

        #endregion Animations

        public override void Show(bool show)
        {
            // Unlike the base Show, the object stays active even for false, so hiding is left to
            // the Out animation. With the default fields, true sets SetState to 0 and false sets
            // it to 2.
            base.gameObject.SetActive(true);
            var state = show ? this._InState : this._OutState;
            this.SetAnimatorState(state);
        }

        public static void SetSlot(MapSlot slot, bool show = true)
        {
            UIMapAvatarController.SetPlayer(slot, show);
        }

        public static void Hide()
        {
            // Does nothing when the controller has no player.
            if (UIMapAvatarController.pPlayer != null)
            {
                UIMapAvatarController.pPlayer.Show(false);
            }
        }
    }
}
