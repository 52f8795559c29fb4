using System;
using System.Collections;

/// <summary>
/// Saved field items and the time the field was left.
/// </summary>
public interface IFieldData
{
    IList fieldItems { get; set; }
    DateTime? logoutTime { get; set; }
}
