/*
 * Holds a read-only cloud layer count and banana count, set once by the constructor.
 */
using UnityEngine;

public class Score {
	public readonly int CloudLayers;
	public readonly int Bananas;
	
	public Score(int cloudLayers, int bananas) {
		CloudLayers = cloudLayers;
		Bananas = bananas;
	}
}
