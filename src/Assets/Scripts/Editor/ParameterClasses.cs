/*
 * Defines the records behind each level-file line. Each one parses a single space-separated line
 * in its constructor, reading tokens by fixed position, and most write the same order back through
 * ToString so LevelBase can round-trip them. Too few tokens throw IndexOutOfRangeException. Apart
 * from LevelParameter, extra tokens are ignored. HintCloudParameter and LevelParameter only parse
 * and have no matching ToString.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BeamParameter
{
    public float length;
    public float width;
    public BEAM_TYPE type;
    public Vector3 position;
    public Vector3 rotation;
    public bool isStrut;

    /// <summary>
    /// Tokens are length, width, type, position xyz, rotation xyz, then the strut flag. For
    /// example, "2 0.5 1 0 1 0 0 0 90 1" is a strut of length 2 and type 1 at (0,1,0) with rotation
    /// (0,0,90).
    /// </summary>
    public BeamParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        length = UnityBuiltins.parseFloat(_p[0]);
        width = UnityBuiltins.parseFloat(_p[1]);
        type = (BEAM_TYPE)UnityBuiltins.parseInt(_p[2]);
        position = new Vector3(UnityBuiltins.parseFloat(_p[3]), UnityBuiltins.parseFloat(_p[4]), UnityBuiltins.parseFloat(_p[5]));
        rotation = new Vector3(UnityBuiltins.parseFloat(_p[6]), UnityBuiltins.parseFloat(_p[7]), UnityBuiltins.parseFloat(_p[8]));
        // Any nonzero integer counts as a strut. ToString writes the flag back as 1 or 0.
        isStrut = UnityBuiltins.parseInt(_p[9]) != 0 ? true : false;
    }

    public override string ToString()
    {
        // Mirrors the constructor's token order and writes the enum as its integer value.
        return length + " " + width + " " + (int)type + " " + position.x + " " + position.y + " " + position.z + " " + rotation.x + " " + rotation.y + " " + rotation.z + " " + (isStrut ? 1 : 0);
    }
}

[Serializable]
public class BombCountParameter
{
    public int greenCount;
    public int redCount;
    public int yellowCount;
    public bool destroyAll;

    public BombCountParameter(int greenCount, int redCount, int yellowCount, bool destroyAll)
        : base()
    {
        this.greenCount = greenCount;
        this.redCount = redCount;
        this.yellowCount = yellowCount;
        this.destroyAll = destroyAll;
    }

    /// <summary>
    /// The fourth token is optional. "3 1 0" reads as 3 green, 1 red and 0 yellow with destroyAll
    /// false, while ToString always writes all four values.
    /// </summary>
    public BombCountParameter(string data)
    {
        string[] _p = data.Split(new char[] { ' ' });
        greenCount = int.Parse(_p[0]);
        redCount = int.Parse(_p[1]);
        yellowCount = int.Parse(_p[2]);
        destroyAll = (_p.Length > 3 && int.Parse(_p[3]) != 0) ? true : false;
    }

    public override string ToString()
    {
        return greenCount + " " + redCount + " " + yellowCount + " " + (destroyAll ? 1 : 0);
    }
}

[Serializable]
public class CameraStartPosition
{
    public float x;
    public float y;
    public float distance;
    public float height;

    /// <summary>
    /// With no data line, the camera starts at x and y of 0, distance 5 and height 1.
    /// </summary>
    public CameraStartPosition() {
        x = 0;
        y = 0;
        distance = 5.0f;
        height = 1.0f;
    }

    public CameraStartPosition(float x, float y, float distance, float height)
        : base()
    {
        this.x = x;
        this.y = y;
        this.distance = distance;
        this.height = height;
    }

    /// <summary>
    /// Reads exactly x, y, distance and height, the same order ToString writes.
    /// </summary>
    public CameraStartPosition(string data)
    {
        string[] _p = data.Split(new char[] { ' ' });
        x = UnityBuiltins.parseFloat(_p[0]);
        y = UnityBuiltins.parseFloat(_p[1]);
        distance = UnityBuiltins.parseFloat(_p[2]);
        height = UnityBuiltins.parseFloat(_p[3]);
    }

    public override string ToString()
    {
        return x + " " + y + " " + distance + " " + height;
    }
}

[Serializable]
public class DecorParameter
{
    public int id;
    public Vector3 position;
    public Vector3 dimentions;
    public Vector3 angle;

    /// <summary>
    /// Ten tokens: an integer id, then position, dimentions and angle as three floats each.
    /// </summary>
    public DecorParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        id = UnityBuiltins.parseInt(_p[0]);
        position = new Vector3(UnityBuiltins.parseFloat(_p[1]), UnityBuiltins.parseFloat(_p[2]), UnityBuiltins.parseFloat(_p[3]));
        dimentions = new Vector3(UnityBuiltins.parseFloat(_p[4]), UnityBuiltins.parseFloat(_p[5]), UnityBuiltins.parseFloat(_p[6]));
        angle = new Vector3(UnityBuiltins.parseFloat(_p[7]), UnityBuiltins.parseFloat(_p[8]), UnityBuiltins.parseFloat(_p[9]));
    }

    public override string ToString()
    {
        return id + " " + position.x + " " + position.y + " " + position.z + " " + dimentions.x + " " + dimentions.y + " " + dimentions.z + " " + angle.x + " " + angle.y + " " + angle.z;
    }
}

[Serializable]
public class HintCloudParameter
{
    public Vector3 position;

    /// <summary>
    /// Only the first three tokens are read, as the position.
    /// </summary>
    public HintCloudParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        position = new Vector3(UnityBuiltins.parseFloat(_p[0]), UnityBuiltins.parseFloat(_p[1]), UnityBuiltins.parseFloat(_p[2]));
    }
}

[Serializable]
public class LevelParameter
{
    public float heightGreen;
    public float heightGold;
    public int[] bombs;

    /// <summary>
    /// The first two tokens are the green and gold heights, and every remaining token becomes one
    /// bomb count. For example, "1.5 2 3 0 1" gives heights 1.5 and 2 with bombs {3, 0, 1}. With
    /// exactly two tokens, bombs is empty.
    /// </summary>
    public LevelParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        heightGreen = float.Parse(_p[0]);
        heightGold = float.Parse(_p[1]);
        bombs = new int[_p.Length - 2];
        for (int i = 0; i < _p.Length - 2; i++)
        {
            bombs[i] = int.Parse(_p[2 + i]);
        }
    }
}

[Serializable]
public class PileParameter
{
    public Vector3 position;
    public Vector3 rotation;
    public float width;

    /// <summary>
    /// Seven tokens: position xyz, rotation xyz, then width.
    /// </summary>
    public PileParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        position = new Vector3(UnityBuiltins.parseFloat(_p[0]), UnityBuiltins.parseFloat(_p[1]), UnityBuiltins.parseFloat(_p[2]));
        rotation = new Vector3(UnityBuiltins.parseFloat(_p[3]), UnityBuiltins.parseFloat(_p[4]), UnityBuiltins.parseFloat(_p[5]));
        width = UnityBuiltins.parseFloat(_p[6]);
    }

    public override string ToString()
    {
        return position.x + " " + position.y + " " + position.z + " " + rotation.x + " " + rotation.y + " " + rotation.z + " " + width;
    }
}

[Serializable]
public class ZoneObjectParameter
{
    public Vector3 position;
    public Vector3 dimentions;
    public float angle;
    public int id;
    public int zone_id;

    /// <summary>
    /// Nine tokens: position, dimentions, a single angle float, then the integers id and zone_id.
    /// </summary>
    public ZoneObjectParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        position = new Vector3(UnityBuiltins.parseFloat(_p[0]), UnityBuiltins.parseFloat(_p[1]), UnityBuiltins.parseFloat(_p[2]));
        dimentions = new Vector3(UnityBuiltins.parseFloat(_p[3]), UnityBuiltins.parseFloat(_p[4]), UnityBuiltins.parseFloat(_p[5]));
        angle = UnityBuiltins.parseFloat(_p[6]);
        id = UnityBuiltins.parseInt(_p[7]);
        zone_id = UnityBuiltins.parseInt(_p[8]);
    }

    public override string ToString()
    {
        return position.x + " " + position.y + " " + position.z + " " + dimentions.x + " " + dimentions.y + " " + dimentions.z + " " + angle + " " + id + " " + zone_id;
    }
}

[Serializable]
public class ZoneParameter
{
    public Vector3 position;
    public Vector3 dimentions;
    public float angle;
    public int type;

    /// <summary>
    /// Eight tokens ending in an integer type. Version 2 zone lines reach this constructor only
    /// after ConvertFrom2To3 has collapsed that type to 0 or 1.
    /// </summary>
    public ZoneParameter(string data)
        : base()
    {
        string[] _p = data.Split(new char[] { ' ' });
        position = new Vector3(UnityBuiltins.parseFloat(_p[0]), UnityBuiltins.parseFloat(_p[1]), UnityBuiltins.parseFloat(_p[2]));
        dimentions = new Vector3(UnityBuiltins.parseFloat(_p[3]), UnityBuiltins.parseFloat(_p[4]), UnityBuiltins.parseFloat(_p[5]));
        angle = UnityBuiltins.parseFloat(_p[6]);
        type = UnityBuiltins.parseInt(_p[7]);
    }

    public override string ToString()
    {
        return position.x + " " + position.y + " " + position.z + " " + dimentions.x + " " + dimentions.y + " " + dimentions.z + " " + angle + " " + type;
    }
}
