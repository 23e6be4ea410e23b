/*
 * Picks a random GameObject. The weighted overload turns each option allowed at the given height
 * into Weight copies in a list and picks uniformly from it. The set overload walks to a random
 * position in the set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class WeightedOption {
	public int Weight;
	public GameObject Option;
	
	public float MinHeight;
	public float MaxHeight = 5000;
}

public static class RandomUtility {
	
	public static GameObject Choose(WeightedOption[] choices, float height = 5.0f) {
		
		List<GameObject> options = new List<GameObject>();
		
		foreach(WeightedOption option in choices) {
			
			// Both bounds are exclusive, so a height exactly at MinHeight or MaxHeight leaves the
			// option out. Weights 3 and 1 give the first option a 3 in 4 chance.
			if(height > option.MinHeight && height < option.MaxHeight ) {
				for (int j = 0; j < option.Weight; j++) {
					options.Add(option.Option);
				}
			}
			
		}
		
		// With no allowed option, or only zero weights, the list is empty and indexing it throws.
		return Choose(options);
	}
	
	public static GameObject Choose(List<GameObject> choices) {
		// The integer Range excludes its upper bound, so the index is valid for any non-empty
		// list.
		int choice = UnityEngine.Random.Range(0, choices.Count);
		return choices[choice];
	}
	
	public static GameObject Choose(HashSet<GameObject> choices) {
		int rand = UnityEngine.Random.Range(0, choices.Count);
		
		int count = 0;
		foreach (GameObject o in choices) {
			if (rand == count) {
				return o;
			}
			
			count++;
		} 
		
		//This shouldn't ever be an issue unless someone is messing with the game.
		throw new IndexOutOfRangeException ();
	}
}
