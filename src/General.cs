/*
 * Holds serializable min/max pairs, one float and one int, that XmlSerializer maps to Min and Max
 * elements. They draw random values through Unity's Random.Range and test values against both
 * bounds inclusively.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class FloatRange
{
	[XmlElementAttribute("Min")]
	public float _Min;
  
		 
	[XmlElementAttribute("Max")]
	public float _Max;

	public FloatRange()
	{
	}

	public float GetRandomValue()
	{
		return UnityEngine.Random.Range(_Min, _Max);
	}

	public bool IsInRange(float inValue)
	{
		if (inValue < _Min || inValue > _Max)
		{
			return false;
		}

		return true;
	}

	public override string ToString()
	{
		return "Min : " + _Min + ", Max : " + _Max;
	}

}

[Serializable]
public class IntRange
{

	[XmlElementAttribute("Min")]
	public int _Min;


	[XmlElementAttribute("Max")]
	public int _Max;


	public IntRange()
	{
	}


	public IntRange(int minVal, int maxVal)
	{
		_Min = minVal;
		_Max = maxVal;
	}

	public int GetRandomValue()
	{
		// Unity's int overload excludes _Max, so Min 1, Max 3 yields 1 or 2, though IsInRange
		// accepts 3.
		return UnityEngine.Random.Range(_Min, _Max);
	}

	public bool IsInRange(float inValue)
	{
		if (inValue < _Min || inValue > _Max)
		{
			return false;
		}

		return true;
	}

	public override string ToString()
	{
		return "Min : " + _Min + ", Max : " + _Max;
	}

}
