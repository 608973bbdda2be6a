/*
 * Declares the callback type that click events use to pass their target GameObject.
 */
using UnityEngine;

public delegate void ClickCallback(GameObject target);
