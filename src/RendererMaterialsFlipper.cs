/*
 * Cycles a renderer through randomly chosen materials on a timer, then stops either at once or
 * after a few slower flips, reporting the stop through a delayed callback. Play starts fast
 * flipping in Update. StopAfterSlowingDown arms the slowdown branch, which Update checks first; it
 * counts flips and then applies the final material. Both stop paths wait half a second before
 * invoking OnFlippingStopped with the stored user data.
 */
using UnityEngine;
using System.Collections;
using System;

public class RendererMaterialsFlipper : MonoBehaviour
{
    [Serializable]
    public class MaterialTextureMapping
    {
        public Renderer _Renderer;
        public Material[] _Materials;
        /// <summary>
        /// -1 matches no index, so the first roll is always accepted.
        /// </summary>
        int mPreviousTextureIdx = -1;

        public void UpdateTexture()
        {
            // Get new texture idx
            int texture_idx = 0;
            // Rerolls until the index differs from the last one unless only one material exists;
            // with 3 materials and previous 1, a roll of 1 is retried.
            do
            {
                texture_idx = UnityEngine.Random.Range(0, _Materials.Length);
            } while (texture_idx == mPreviousTextureIdx && _Materials.Length > 1);

            mPreviousTextureIdx = texture_idx;

            // Set random texture.
            _Renderer.material = _Materials[texture_idx];
        }
    }

    public MaterialTextureMapping _MatTextureMapping;
    public float _FlippingSpeed = 0.2f;
    public float _Slowdown = 0.5f;
    public int _SlowdownFlipcounts = 3;
    public bool _PlayOnAwake;

    public Action<object> OnFlippingStopped;

    float mFlipTimer;
    float mSlowdownTimer;
    bool mIsPlaying;
    int mSlowdownFlippedCount;
    Material mFinalMaterial;
    object mUserdata;

    private void Start()
    {
        if (_PlayOnAwake)
        {
            Play();
        }
    }

    private void Update()
    {
        if (mIsPlaying)
        {
            // With _SlowdownFlipcounts 3 and _Slowdown 0.5, three random flips come 0.5s apart,
            // then the final material replaces the third.
            if (mSlowdownTimer > 0f)
            {
                mSlowdownTimer -= Time.deltaTime;
                if (mSlowdownTimer < 0f)
                {
                    _MatTextureMapping.UpdateTexture();
                    ++mSlowdownFlippedCount;
                    if (mSlowdownFlippedCount == _SlowdownFlipcounts)
                    {
                        _MatTextureMapping._Renderer.material = mFinalMaterial;
                        StartCoroutine(DelayedCallback());
                    }
                    else
                    {
                        mSlowdownTimer = _Slowdown;                        
                    }
                }
            }
            else if (mFlipTimer > 0f)
            {
                mFlipTimer -= Time.deltaTime;
                // Any overshoot below zero is dropped when the timer resets.
                if (mFlipTimer < 0f)
                {
                    
                    _MatTextureMapping.UpdateTexture();
                    mFlipTimer = _FlippingSpeed;
                }
            }
        }
    }

    public void Play()
    {
        mIsPlaying = true;
        mFlipTimer = _FlippingSpeed;
        mSlowdownFlippedCount = 0;
        // Cleared so a later StopImmediately passes null rather than data from an earlier slowdown
        // stop.
        mUserdata = null;
    }

    public void StopImmediately(Material finalMaterial)
    {
        mIsPlaying = false;
        mFlipTimer = 0f;
        if (finalMaterial != null)
        {
            _MatTextureMapping._Renderer.material = finalMaterial;
        }
        StartCoroutine(DelayedCallback());
    }

    public void StopAfterSlowingDown(Material finalMaterial, object inUserData)
    {
        // mIsPlaying is not set here, so this only takes effect after Play.
        mSlowdownTimer = _Slowdown;
        mFlipTimer = 0f;
        mFinalMaterial = finalMaterial;
        mUserdata = inUserData;        
    }

    IEnumerator DelayedCallback()
    {
        yield return new WaitForSeconds(0.5f);
        if (OnFlippingStopped != null)
        {
            OnFlippingStopped(mUserdata);
        }
    }

}
