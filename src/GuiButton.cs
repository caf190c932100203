/*
 * Gives an NGUI object button feedback and events: a press plays a click sound and either tints
 * the sprite and label, swaps to a down sprite, or flips a toggle sprite, and the release undoes
 * the tint or down sprite. Awake records the original sprite name and colours that the release and
 * SetToggledState restore, and clears sprite names missing from the atlas. Clicks raise OnClicked
 * only for buttons without a toggle sprite; toggle buttons report through OnToggle instead.
 */
using UnityEngine;
using SelneRa;

[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("NGUI/Simple Button")]
public class GuiButton : MonoBehaviour
{
	public event System.Action<GuiButton> OnClicked;
	public event System.Action<GuiButton> OnPressed;
	public event System.Action<GuiButton, bool> OnToggle;

	public bool mute = false;
	public string sound;
	public bool fireOnce = false;
	/// <summary>
	/// Shared by every button and used whenever a button's own sound is null or empty.
	/// </summary>
	public static string defaultSoundID = "GUIDefaultClick";	

	public UILabel label; // Optional
    public string downSpriteName;
    public string toggleSpriteName;
    private bool isSprite = true;
    public UISprite sprite; // Optional

    public bool isToggled;
	public UnityEngine.Color spriteDownColorTint = new UnityEngine.Color(.35f,.35f,.35f,1);
	public UnityEngine.Color labelDownColorTint = new UnityEngine.Color( .35f, .35f, .35f, 1 );
	
	public string data;
	
	string originalSpriteName = null;
	UnityEngine.Color originalSpriteColor = new UnityEngine.Color();
	UnityEngine.Color originalLabelColor;
	bool hasLabel;
	
	void Awake ()
	{
		//Set Colortint hasLabel if needed
		if( label != null ) {
			hasLabel = true;
			originalLabelColor = label.color;
		}
		
		//Grab the Sprite from gameObject if Sprite has not already been set in Inspector
		if (sprite == null)
		{
			sprite = transform.GetComponent<UISprite>();
		}

		// Without a sprite on the field or the object, all sprite tinting and swapping below is
		// skipped and only the label is tinted.
		if (sprite == null)
		{
			isSprite = false;
		}
        
        if (isSprite)
        {
            //Table spritename and original colors, lock after click decisions
            originalSpriteColor = sprite.color;
			originalSpriteName  = sprite.spriteName;
			
			// An unknown name is cleared, so if both names end up empty the button falls back to
			// colour tinting.
			if( downSpriteName != string.Empty && sprite.atlas.GetSprite( downSpriteName ) == null ) {
				CGDebug.LogError( "Supplied sprite name for down state was not found in this sprite's atlas. Error from " + gameObject.name );
				downSpriteName = string.Empty;
			}
			
            if (toggleSpriteName != string.Empty && sprite.atlas.GetSprite(toggleSpriteName) == null)
            {
                CGDebug.LogError("Supplied sprite name for toggle state was not found in this sprite's atlas. Error from " + gameObject.name);
                toggleSpriteName = string.Empty;
            }

            //Add Collider if needed
            if ( !gameObject.GetComponent<Collider>() ) {
                NGUITools.AddWidgetCollider( gameObject );
            }
            
            
        }
		
	}

	void OnPress( bool isDown )
	{
		//if -----( Sound File specified )---- play specified audioClip, else... play global audioClip
		if( isDown ) {
			
			//====Sound Playing
			if( !mute ) 
			{
				
				if( string.IsNullOrEmpty(sound) ) {
					
					AudioController.PlaySFX( defaultSoundID,false,"SFX",1f,1f,0f );
                }	
				else {
                    AudioController.PlaySFX(sound, false, "SFX", 1f, 1f, 0f);
				}
			}

			// Tint mode applies only when neither a down sprite nor a toggle sprite is set; a down
			// sprite takes precedence over a toggle sprite when both are set.
			if (downSpriteName == string.Empty && toggleSpriteName == string.Empty)
			{
				if (isSprite)
                {
                    sprite.color = spriteDownColorTint;
				}
				if( hasLabel ) { 
					label.color  = labelDownColorTint; 
				}
			}
			else if (isSprite)
			{
                if (downSpriteName != string.Empty)
                {
                    sprite.spriteName = downSpriteName;
                }
                else
                {
                    // Toggle mode flips on each press-down rather than on click; for example, two
                    // presses return the sprite to its original name with isToggled false.
                    isToggled = !isToggled;

                    if (isToggled)
                    {
                        sprite.spriteName = toggleSpriteName;
                    }
                    else
                    {
                        sprite.spriteName = originalSpriteName;
                    }

                    if (OnToggle != null)
                    {
                        OnToggle(this, isToggled);
                    }
                }
                
				sprite.MakePixelPerfect();
			}
			//Press event
			if (OnPressed != null)
				OnPressed(this);
		} 
		
		//----------On up------------
		if ( !isDown ) {
			//Normal Sprite Mode
			if ( downSpriteName == string.Empty && toggleSpriteName == string.Empty ) {
                if (isSprite)
                {
                    sprite.color = originalSpriteColor;
                }
				
				if( hasLabel ) {
					label.color  = originalLabelColor;
				}
			} 
			//Sprite Swapping Mode
			else if (isSprite) {
				// On release a toggle sprite is left as it is, so only tint mode and down-sprite
				// mode are undone here.
				if (downSpriteName != string.Empty)
				{
					sprite.spriteName = originalSpriteName;
					sprite.MakePixelPerfect();
				}
            }



		
		}
		
	}
	void OnClick()
	{
		// The collider stays off until ResetInteractivity, so later clicks and presses are not
		// received.
		if ( fireOnce )
			GetComponent<Collider>().enabled = false;
		
		if( OnClicked != null ) {
            // Buttons with a toggle sprite never raise OnClicked.
            if (toggleSpriteName == string.Empty || toggleSpriteName == null)
            {
                OnClicked(this);
            }
		}
		
	}
	
	public void ResetInteractivity() 
	{
		GetComponent<Collider>().enabled = true;
	}

    public void SetToggledState(bool toggle)
    {
        if (isSprite)
        {
            if (!string.IsNullOrEmpty(toggleSpriteName))
            {
                sprite.spriteName = toggle ? toggleSpriteName : originalSpriteName;
            }
        }

        if (hasLabel)
        {
            label.color = toggle ? labelDownColorTint : originalLabelColor;
        }

        // A toggled-on button has its collider disabled, so it can't be pressed until it is set
        // back off.
        GetComponent<Collider>().enabled = !toggle;
    }
}
