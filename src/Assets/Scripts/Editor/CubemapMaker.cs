/*
 * A serializable Unity component class that has an overridable Main method.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CubemapMaker : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
