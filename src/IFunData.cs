using System;

/// <summary>
/// Litterbox fun count and the last cleaning time.
/// </summary>
public interface IFunData
{
    DateTime? lastCleanTime { get; set; }
    int funCount { get; set; }
}
