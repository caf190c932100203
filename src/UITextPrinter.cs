/*
 * Reveals a UILabel's processed text gradually: one character, word or line every _Delay seconds,
 * or the whole text at once when the format is NONE. CacheText snapshots the label text, clears
 * the label and arms the timer. Update counts the timer down and calls PrintFormattedText, which
 * appends the next piece and re-arms the timer. When no pieces remain, OnDone fires
 * _OnPrintingDone and disables the component.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UITextPrinter : MonoBehaviour
{
	public delegate void OnPrintingDone();
	
	public enum PrintingFormat
	{
		NONE,
		LETTER_BY_LETTER,
		WORD_BY_WORD,
		LINE_BY_LINE
	}

	public float _Delay = 0.3f;
    public string _InputSoundName = string.Empty;
    
    public OnPrintingDone _OnPrintingDone;
	public PrintingFormat _PrintingFormat = PrintingFormat.NONE;
	
	private const char mSpace = ' ';
	private const char mNewLine = '\n';
	
	private UILabel mLabel;
	private string mText = string.Empty;
	private string[] mSplittedString;
	
	private float mElapsedTime;
	
	private int mIndex;
	
	void Awake()
	{
		mLabel = GetComponent<UILabel>();
		// Re-caches on every language change so the new text is printed from the start; OnDestroy
		// removes this handler.
		Localization.onLocalize += OnTextLocalized;
		CacheText();
	}
	
	void OnEnable()
	{
		CacheText();
		// Prints the first piece at once instead of waiting for the timer.
		PrintFormattedText();
	}
	
	void OnTextLocalized()
	{
		CacheText();
	}

	void OnDestroy()
	{
		Localization.onLocalize -= OnTextLocalized;
	}

	void Update()
	{
		// The component turns itself off here; CacheText turns it back on when it takes new text.
		if (string.IsNullOrEmpty(mText) || !gameObject.activeInHierarchy)
		{
			// We're done
			enabled = false;
			return;
		}
		
		if (mElapsedTime > 0)
		{
			mElapsedTime -= Time.deltaTime;
			if (mElapsedTime <= 0)
			{
				PrintFormattedText();
			}
		}
	}

	private void PrintFormattedText()
    {
		if (_PrintingFormat == PrintingFormat .LETTER_BY_LETTER)
		{			
			if (mIndex < mText.Length)
			{
                mLabel.text += mText[mIndex];
				mElapsedTime = _Delay;

				mIndex++;
			}
			else
			{
				OnDone();
			}
		}
		else
			if (_PrintingFormat == PrintingFormat.WORD_BY_WORD || _PrintingFormat == PrintingFormat.LINE_BY_LINE)
			{
				if (mSplittedString == null)
				{
					char splitChar = mSpace;
					if (_PrintingFormat == PrintingFormat.LINE_BY_LINE)
					{
						splitChar = mNewLine;
					}
					
					mSplittedString = mText.Split(splitChar);
				}
				

                if (mIndex < mSplittedString.Length)
                {
					if (mIndex == 0)
					{
						mLabel.text += mSplittedString[mIndex];
					}
					else
					{
						// Puts back the separator that Split removed, so "a b c" prints as "a",
						// then " b", then " c".
						mLabel.text += _PrintingFormat == PrintingFormat.LINE_BY_LINE ? mNewLine : mSpace;
						mLabel.text += mSplittedString[mIndex];
					}
					mElapsedTime = _Delay;
					mIndex++;
				}
				else
				{
					// Cleared so the next run splits the text again.
					mSplittedString = null;
					OnDone();
				}
            }
			else
			{
				mLabel.text = mText;
				OnDone();
			}
	}

	private void OnDone()
	{
		mElapsedTime = 0;
		if (_OnPrintingDone != null)
        {
			_OnPrintingDone();
		}
		enabled = false;
	}
	
	private void Clear()
	{
		mLabel.text = null;
	}

	public void CacheText() 
    {
		if (_PrintingFormat == PrintingFormat.NONE) 
        {
			OnDone();
			return;
		}
		
		string text = mLabel.processedText;
		// Unchanged, empty or one-character text is ignored, so re-caching the same text does not
		// restart printing.
		if (!text.Equals(mText) && !string.IsNullOrEmpty(text) && text.Length > 1)
		{
			mText = text;
			Clear();
			mSplittedString = null;
			mIndex = 0;
			mElapsedTime = _Delay;
			enabled = true;
		}
	}
}
