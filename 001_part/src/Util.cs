/*
 * Provides a generic in-place insertion sort driven by a caller-supplied comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class Util
{
	public Util()
	{
		
	}
	
	
 	public static void InsertionSort<T>(IList<T> list, Comparison<T> comparison)
	{
		if (list == null)
			throw new ArgumentNullException("list");
		if (comparison == null)
			throw new ArgumentNullException("comparison");
		
		int count = list.Count;
		for (int i = 1; i < count; i++)
		{
			T key = list[i];
		
			int j = i - 1;
			// Strict > 0 stops at equal items, so they keep their order; e.g. [2a, 1, 2b] sorts to
			// [1, 2a, 2b].
			while (j >= 0 && comparison(list[j], key) > 0)
			{
				list[j + 1] = list[j];
				j--;
			}
			list[j + 1] = key;
		}
	}
 	
	
}
