/*
 * The saved state of a movable; each kind of movable saves its own data in a subclass.
 */
using System;

[Serializable]
public class MovableSave
{
}
