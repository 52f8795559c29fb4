using UnityEngine;

/// <summary>
/// Weighted draw: each item is chosen with its probability over the sum of all probabilities.
/// </summary>
public class Lottery
{
    public T ChooseOne<T>(T[] items, float[] probabilities)
    {
        var total = 0f;
        foreach (var p in probabilities) total += p;

        var r = Random.Range(0f, total);
        var sum = 0f;
        for (var i = 0; i < items.Length; i++)
        {
            sum += probabilities[i];
            // Zero weights are skipped, so a draw of exactly 0 never picks them.
            if (probabilities[i] > 0f && r <= sum) return items[i];
        }
        return items[items.Length - 1];
    }
}
