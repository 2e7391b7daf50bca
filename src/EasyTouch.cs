/*
 * Enums for touch input: distance units, gesture reset timing, finger motion and hover phases, and
 * twist methods.
 */
using UnityEngine;

public enum DistanceUnit {Pixels, Inches, Centimeters}

public enum GestureResetMode {Default, NextFrame, EndOfTouchSequence}

public enum FingerMotionPhase{ None, Started, Updated, Ended}

public enum FingerHoverPhase{ None, Enter, Exit}

public enum ContinuousGesturePhase{ None, Started, Updated, Ended}

public enum TwistMethod { Standard, Pivot }
