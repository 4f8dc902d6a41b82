/*
 * Called when a movable has arrived where it was moved.
 */
public delegate void OnMoveEndCallback();
