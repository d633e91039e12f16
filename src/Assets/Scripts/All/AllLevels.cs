/*
 * Keeps the level text assets grouped by location and returns one by its location and level index.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LocationLevels {
    public TextAsset[] list;

    public LocationLevels () {
        list = new TextAsset[CONST.LEVEL_COUNT];
    }
}

[Serializable]
public class AllLevels : MonoBehaviour
{
    public LocationLevels[] list;

    public AllLevels () {
        list = new LocationLevels[CONST.LOCATION_COUNT];
    }

    public virtual TextAsset GetLevel(int location, int level)
    {
        TextAsset textAsset = null;
        // Indexes outside the CONST ranges give null rather than an exception. For example,
        // location -1 or a level equal to LEVEL_COUNT both return null.
        if (location >= 0 && location < CONST.LOCATION_COUNT && level >= 0 && level < CONST.LEVEL_COUNT)
        {
            textAsset = list[location].list[level];
        }
        return textAsset;
    }
}
