/*
 * Bit flags for which UI system receives screen input. Ngui is 2 and Ugui is 4, so both together
 * make 6, and None is 0 with no flags set.
 */
using System;
using UnityEngine;

[Flags]
public enum ScreenInput {
    None =      0x00000000,
    Ngui =      0x00000002,
    Ugui =      0x00000004    
}
