using UnityEngine;

/// <summary>
/// Use this when you want to display a read-only field in the Inspector.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
    /// <summary>
    /// Carries no data; the attribute only marks the field.
    /// </summary>
    public ReadOnlyAttribute()
    {
    }
}
