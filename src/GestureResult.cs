/*
 * Holds the outcome of one gesture attempt and rebuilds it from a string-keyed dictionary, turning
 * numbers boxed as double or int into floats.
 */
using System;
using System.Collections.Generic;

public struct GestureResult {
	public float percentComplete;
	public int score;
	public List<float> closestDistances;
	public float radius;

	public GestureResult(float percentComplete) {
		this.percentComplete = percentComplete;
		this.score = 0;
		this.closestDistances = new List<float>();
		this.radius = 0;
	}

	public GestureResult(object obj) {
		Dictionary<string, object> resultData = (Dictionary<string, object>) obj;

		object val = resultData["percentComplete"];

		// The type name is checked for "double", and any other boxed value is unboxed as an int,
		// which throws if it is another type.
		if(val.GetType().ToString().ToLower().Contains("double")) {
			percentComplete = (float)((double)val);
		} else {
			percentComplete = (int)val;
		}

		score = (int) resultData["score"];


		val = resultData["radius"];

		if(val.GetType().ToString().ToLower().Contains("double")) {
			radius = (float)((double)val);
		} else {
			radius = (int)val;
		}
            
		// The distances must be stored as a double[], and each one is narrowed to float.
		List<double> doubleData = new List<double>((double[])resultData["closestDistances"]);
		closestDistances = new List<float>();
		foreach(var item in doubleData)
			closestDistances.Add((float)item);
		doubleData.Clear();
		// This empties the caller's dictionary as well.
		resultData.Clear();

	}
}
