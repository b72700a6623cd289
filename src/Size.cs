/*
 * SMALL is 0, MEDIUM 1, LARGE 2; SMALL is the default.
 */
using UnityEngine;

public enum Size{ SMALL, MEDIUM, LARGE }
