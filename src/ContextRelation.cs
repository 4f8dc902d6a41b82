/*
 * A context the player is in: the strategies that update while it lasts.
 */
using System.Collections.Generic;

public class ContextRelation
{
    public List<ContextStrategy> UpdateStrategies { get; } = new List<ContextStrategy>();
}
