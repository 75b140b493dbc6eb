using UnityEngine;

/// <summary>
/// The janitor's colour. PINK comes first because PinkJanitor never sets JanType, so it keeps the
/// default value, for which SetMass has no case.
/// </summary>
public enum JanitorType
{
    PINK,
    RED,
    BLUE,
    YELLOW,
    GREEN
}
