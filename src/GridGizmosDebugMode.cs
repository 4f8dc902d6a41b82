/*
 * Which node kinds Grid's gizmos draw; the flags combine.
 */
using System;

[Flags]
public enum GridGizmosDebugMode
{
    Walakble = 1 << 0,
    NotWalakble = 1 << 1,
    Penalty = 1 << 2
}
