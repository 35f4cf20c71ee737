/*
 * Holds named non-generic stacks in a dictionary keyed by string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationManager
{
    public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();
}
