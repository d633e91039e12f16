/*
 * A serializable MonoBehaviour that declares no members beyond its base class.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraEditorClass : MonoBehaviour
{
}
