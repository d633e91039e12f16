/*
 * Declares a component with no fields or behavior of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class InputManagerGame : MonoBehaviour
{
    public InputManagerGame()
    {
    }
}
