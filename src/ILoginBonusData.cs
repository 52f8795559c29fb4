using System;

/// <summary>
/// Login bonus date and day counters.
/// </summary>
public interface ILoginBonusData
{
    DateTime? lastUpdatedAt { get; set; }
    int totalLoginDays { get; set; }
    int continuousLoginDays { get; set; }
}
