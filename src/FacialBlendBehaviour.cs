/*
 * Serializable data that groups facial animation clips under one blend ID, first by category and
 * then by animation type, for Unity to store.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class FacialBlendBehaviour
{
    public string _BlendID;
    
    public List<BlendAnimationInfo> _BlendAnimationInfo;


    [System.Serializable]
    public class BlendAnimationInfo
    {
        public string animationCategory;
        public List<BlendClipInfo> _BlendClipInfo;
        [System.Serializable]
        public class BlendClipInfo
        {
            public string animationType;
            public AnimationClip faceAnimation;
        }
    }
}
