/*
 * Implementers return reset callbacks keyed by ResetPriority; the dictionary allows at most one
 * per priority.
 */
using System.Collections.Generic;

public interface PrioritizedResettable
{
	Dictionary<ResetPriority, VoidReset> PrioritizedResetFunctions();
}
