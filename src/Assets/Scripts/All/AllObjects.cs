/*
 * A component that holds two prefab arrays assigned in the inspector, one for decor and one for
 * zone objects.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AllObjects : MonoBehaviour
{
    public GameObject[] decorPrefabs;
    public GameObject[] zoneObjectPrefabs;
}
