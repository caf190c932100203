/*
 * Each frame copies the color animated by the required TweenColor into a named color property of
 * this object's renderer material, which makes the light flicker.
 */
using UnityEngine;

[RequireComponent(typeof(TweenColor))]
public class StadiumLightFlicker : MonoBehaviour
{
    private Material _flickerMaterial;

    private TweenColor _tweenColor;

    /// <summary>
    /// Must name a color property in the material's shader for the tint to show.
    /// </summary>
    public string shaderColorName = "_TintColor";

    private void Start()
    {
        this._tweenColor = base.GetComponent<TweenColor>();
        this._flickerMaterial = base.gameObject.GetComponent<Renderer>().material;
        this._tweenColor.enabled = true;
    }

    private void Update()
    {
        this._flickerMaterial.SetColor(this.shaderColorName, this._tweenColor.value);
    }
}
