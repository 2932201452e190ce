/*
 * Enum with three rule values, numbered 0, 1 and 2 by default.
 */
using UnityEngine;

public enum GoDuplicatePropertyRuleType
{
	None,
	RemoveRunningProperty,
	DontAddCurrentProperty
}
