/*
 * A janitor type with nothing beyond the ExtendedBaseJanitor behaviour.
 */
using UnityEngine;

public class PinkJanitor : ExtendedBaseJanitor 
{
}
