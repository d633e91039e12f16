/*
 * Requires a Collider on the same GameObject and exposes a virtual Main method.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof (Collider))]
public class PileEditorClass : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
