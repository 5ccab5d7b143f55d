/*
 * Gives five members explicit integers symmetric about zero: -7, -4, 0, 4, 7.
 */
using UnityEngine;

public enum Way
{
    One = -7,
    Two = -4,
    Three = 0,
    Foure = 4,
    Five = 7
}
