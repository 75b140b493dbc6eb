/*
 * Declares five body categories as a plain enum.
 */
using UnityEngine;

/// <summary>
/// Members take implicit values 0 to 4 in declaration order, so reordering or inserting renumbers
/// them.
/// </summary>
public enum BodyType
{
    JANITOR,
    BLOCK,
    DYNAMITE,
    ENEMY,
    ANYTHING
}
