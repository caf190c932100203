/*
 * One selectable jersey-colour swatch. Start hooks the sprite's click and locks the rainbow swatch
 * unless the user data holds a "RainbowText" object. Clicking an unlocked swatch applies and saves
 * the colour. Clicking a locked one previews the colour and opens a purchase confirmation, whose
 * okay callback charges soft currency and unlocks, and whose cancel callback, like a failed
 * charge, restores the previous colour. A static flag shared by all slots ignores further clicks
 * while a confirmation is open.
 */
using UnityEngine;
using SelneRa;

[ExecuteInEditMode]
public class CustomJerseyColorSlot : MonoBehaviour
{
    /// <summary>
    /// Fallback rainbow cost used when the game config has no "RainbowPackCost" entry.
    /// </summary>
    public const int RAINBOW_TEXT_PRICE = 99;

    public UISprite colorSprite;
    public UISprite lockSprite;
    public UILabel costLabel;
    public CustomJerseyColor jerseyColor;
    public int cost;
    public bool editorUpdateUI = false;

    private bool isLocked = false;
    private bool costRetrieved = false;

    /// <summary>
    /// Static, so one open confirmation blocks clicks on every slot until a popup callback clears
    /// it.
    /// </summary>
    static bool purchaseInProgress = false;

    private void Awake()
    {
        if(jerseyColor == CustomJerseyColor.RAINBOW)
        {
            cost = GameDataConfig.GetInt("RainbowPackCost", RAINBOW_TEXT_PRICE);
        }
    }

	void Start()
    {
        if(!costRetrieved && jerseyColor == CustomJerseyColor.RAINBOW)
        {
        }
        else
        {
            costRetrieved = true;
        }

        UIEventListener.Get(colorSprite.gameObject).onClick += delegate(GameObject go)
        {
            HandleOnClick();
        };

        isLocked = false;
        if(jerseyColor == CustomJerseyColor.RAINBOW && !PlayerIOManager.UserData.HasObjectExist("RainbowText"))
        {
            isLocked = true;
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        string color = CustomJerseyColorStrings.colorStrings[(int)jerseyColor];
        Color colorParse = NGUIText.ParseColor(color);
        // Lightens the swatch 10% toward white, so pure red (1, 0, 0) becomes (1, 0.1, 0.1).
        colorParse = Color.Lerp(colorParse, Color.white, 0.1f);
        colorSprite.color = colorParse;
        lockSprite.gameObject.SetActive(isLocked);

        if (isLocked)
        {
            colorSprite.color = Color.gray;
        }

        // The price shows only while the swatch is locked and priced above zero.
        if (cost > 0 && isLocked)
        {
            costLabel.gameObject.SetActive(true);
            costLabel.text = cost.ToString();
        }
        else
        {
            costLabel.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Inspector toggle that refreshes the swatch once and then resets itself;
        // ExecuteInEditMode lets this run in the editor.
        if(editorUpdateUI)
        {
            editorUpdateUI = false;
            UpdateUI();
        }
    }

    private void HandleOnClick()
    {
        if (purchaseInProgress)
            return;

        if (isLocked)
        {
            purchaseInProgress = true;
            // Remembered so the preview applied next can be undone if the purchase is cancelled or
            // the currency subtraction fails.
            CustomJerseyColor lastColor = Singleton<JerseyManager>.Instance.jerseyColor;
            JerseyManager.SetJerseyColor(this.jerseyColor);
            Singleton<GuiManager>.Instance.ShowPurchaseConfirmation(
                Localization.Get("rainbowColors"),
                cost,
                () => HandlePurchasePopupOkay(lastColor),
                () => HandlePurchasePopupCancel(lastColor));
        }
        else
        {
            SetColor(this.jerseyColor,false);

        }

    }

    private void HandlePurchasePopupOkay(CustomJerseyColor lastColor)
    {
        if (PlayerIOManager.UserData.SubtractSoftCurrency(this.cost))
        {
            PlayerIOManager.UserData.SaveObject("RainbowText", "RainbowText");
            SetColor(this.jerseyColor,true);
        }
        else
        {
            JerseyManager.SetJerseyColor(lastColor);
        }
        
        purchaseInProgress = false;
    }

    private void SetColor(CustomJerseyColor color, bool justUnlocked)
    {
        JerseyManager.SetJerseyColor(this.jerseyColor);
        Singleton<JerseyManager>.Instance.SaveToDatabase();

        if (justUnlocked)
        {
            this.isLocked = false;
            UpdateUI();
        }
    }

    private void HandlePurchasePopupCancel(CustomJerseyColor lastColor)
    {
        purchaseInProgress = false;
        JerseyManager.SetJerseyColor(lastColor);
    }
}
