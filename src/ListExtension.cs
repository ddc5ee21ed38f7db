/*
 * Shuffles a list in place by Fisher–Yates, swapping each slot from the end with a random slot at
 * or before it.
 */
using System;

using System.Collections.Generic;

public static class ListExtension
{
    public static void Shuffle<T>(this List<T> list)
    {
        int i = list.Count;
        while (i > 1)
        {
            i--;
            int randomIndex = UnityEngine.Random.Range(0, i + 1);
            T item = list[randomIndex];
            list[randomIndex] = list[i];
            list[i] = item;
        }
    }
}
