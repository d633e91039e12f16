/*
 * Holds one level's parameters and converts them to and from a sectioned text format, where each
 * bracketed FILE_MODE name line opens a section of space-separated value lines. FromString splits
 * the text into lines, upgrades v.2.0 content through ConvertFrom2To3, and fills the parameter
 * arrays. ToString writes the same sections back in a fixed order. CreateObjects removes the
 * current children, then passes each parameter to overridable Create hooks that return null here,
 * so subclasses do the actual building. FromString must run before ToString or CreateObjects,
 * because both iterate arrays that only FromString assigns.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Text.RegularExpressions;
using IO = System.IO;
using Array = UnityScript.Lang.Array;

[Serializable]
public class LevelBase : MonoBehaviour
{
    /// <summary>
    /// Hidden from the inspector but still public and serialized. FromString sets this from the
    /// BOMBS section.
    /// </summary>
    [HideInInspector]
    public BombCountParameter bombCountParameter;
    [HideInInspector]
    public float heightParameter;
    [HideInInspector]
    public int requiredGreenZoneCount;
    /// <summary>
    /// Stays null until a CAMERA data line is parsed. Until then ToString writes the CAMERA header
    /// with no value line under it.
    /// </summary>
    protected CameraStartPosition cameraStartPosition;
    /// <summary>
    /// These parameter arrays are assigned only at the end of FromString and are null before it has
    /// run.
    /// </summary>
    protected BeamParameter[] beamParameters;
    protected ZoneParameter[] zoneParameters;
    protected PileParameter[] pileParameters;
    protected DecorParameter[] decorParameters;
    protected ZoneObjectParameter[] zoneObjectParameters;
    /// <summary>
    /// Two integers that share one line in the POINTS section.
    /// </summary>
    public int[] starPoints;

    public LevelBase () {
        bombCountParameter = new BombCountParameter(0, 0, 0, false);
        starPoints = new int[2];
    }

    public virtual void Clear()
    {
        // Children are collected into a separate list first, because DestroyImmediate detaches
        // each child at once and would change the child set while the transform was being
        // enumerated.
        Array array = new Array();
        foreach (Transform _t in transform) {
            array.Add(_t.gameObject);
        }
        foreach (GameObject _t in array) {
            DestroyImmediate(_t);
        }
    }

    public override string ToString()
    {
        // The output starts with a [VERSION] header and the v.3.0 marker, and each list line gets
        // a " // kind_NN" suffix that FromString strips when reading it back.
        string str = ((("[VERSION]" + "\n") + "v.3.0") + "\n");
        int index = 0;
        str = (str + (("[" + (FILE_MODE.BOMBS).ToString()) + "]") + "\n");
        str = (str + bombCountParameter.ToString() + "\n");
        str = (str + (("[" + (FILE_MODE.HEIGHT).ToString()) + "]") + "\n");
        str = (str + heightParameter.ToString() + "\n");
        str = (str + (("[" + (FILE_MODE.CAMERA).ToString()) + "]") + "\n");
        if (cameraStartPosition != null)
            str = (str + cameraStartPosition.ToString() + "\n");
        index = 0;
        str = (str + (("[" + (FILE_MODE.BEAMS).ToString()) + "]") + "\n");
        foreach (BeamParameter bp in beamParameters) {
            // The index is formatted with at least two digits, so the fourth beam is tagged " //
            // beam_03". The tag is only a readable label.
            str = (str + bp.ToString() + " // beam_" + (index++).ToString("00") + "\n");
        }
        str = (str + (("[" + (FILE_MODE.ZONES_COUNT).ToString()) + "]") + "\n");
        str = (str + requiredGreenZoneCount.ToString() + "\n");
        index = 0;
        str = (str + (("[" + (FILE_MODE.ZONES).ToString()) + "]") + "\n");
        foreach (ZoneParameter zp in zoneParameters) {
            str = (str + zp.ToString() + " // zone_" + (index++).ToString("00") + "\n");
        }
        index = 0;
        str = (str + (("[" + (FILE_MODE.PILES).ToString()) + "]") + "\n");
        foreach (PileParameter pp in pileParameters) {
            str = (str + pp.ToString() + " // pile_" + (index++).ToString("00") + "\n");
        }
        index = 0;
        str = (str + (("[" + (FILE_MODE.DECOR).ToString()) + "]") + "\n");
        foreach (DecorParameter dp in decorParameters) {
            str = (str + dp.ToString() + " // decor_" + (index++).ToString("00") + "\n");
        }
        index = 0;
        str = (str + (("[" + (FILE_MODE.ZONE_OBJ).ToString()) + "]") + "\n");
        foreach (ZoneObjectParameter zop in zoneObjectParameters) {
            str = (str + zop.ToString() + " // zone_object_" + (index++).ToString("00") + "\n");
        }
        str = (str + (("[" + (FILE_MODE.POINTS).ToString()) + "]") + "\n");
        str = (str + starPoints[0].ToString() + " " + starPoints[1].ToString() + "\n");
        return str;
    }

    /// <summary>
    /// Rewrites version 2 text into version 3 form one line at a time. Keyword lines set the mode.
    /// In mode -1, data lines are dropped: camera, triangles, hints, decor and anim sections, and
    /// anything before the first keyword, including the version line. Modes 0, 1 and 2 rewrite
    /// beam, pile and zone lines.
    /// </summary>
    private string[] ConvertFrom2To3(string[] lines)
    {
        Array lines3 = new Array();
        lines3.Add("[VERSION]");
        lines3.Add("v.3.0");
        int mode = -1;
        int i;
        for (i = 0; i < (lines.Length); i++) {
            string line = lines[i];
            if (line == "parameters") {
                lines3.Add("[HEIGHT]");
                // Keeps only the first token of the line after "parameters". The pre-increment
                // consumes that line so the loop does not read it again.
                lines3.Add(lines[++i].Split(new char[] { ' ' })[0]);
                mode = -1;
                continue;
            }
            if (line == "camera") {
                mode = -1;
                continue;
            }
            if (line == "beams") {
                mode = 0;
                lines3.Add("[BEAMS]");
                continue;
            }
            if (line == "zones") {
                mode = 2;
                lines3.Add("[ZONES]");
                continue;
            }
            if (line == "triangles") {
                mode = -1;
                continue;
            }
            if (line == "piles") {
                mode = 1;
                lines3.Add("[PILES]");
                continue;
            }
            if (line == "hints") {
                mode = -1;
                continue;
            }
            if (line == "decor") {
                mode = -1;
                continue;
            }
            if (line == "anim") {
                mode = -1;
                continue;
            }
            switch (mode) {
                case 0:
                    var _split = lines[i].Split(new char[] { ' ' });
                    // The old beam type in token 2 is remapped through a table indexed by its
                    // value: old 3 becomes 1, old 4 becomes 2, and the rest become 0. Values above
                    // 6 throw IndexOutOfRangeException. Tokens after the tenth are dropped.
                    lines3.Add(_split[0] + " " + _split[1] + " " + new int[] { 0, 0, 0, 1, 2, 0, 0 }[int.Parse(_split[2])] + " " + _split[3] + " " + _split[4] + " " + _split[5] + " " + _split[6] + " " + _split[7] + " " + _split[8] + " " + _split[9]);
                    break;
                case 1:
                    lines3.Add(lines[i]);
                    break;
                case 2:
                    _split = lines[i].Split(new char[] { ' ' });
                    // The eighth zone token becomes 1 when it is 2 or more and 0 otherwise, so 3
                    // maps to 1 and 1 maps to 0.
                    lines3.Add(_split[0] + " " + _split[1] + " " + _split[2] + " " + _split[3] + " " + _split[4] + " " + _split[5] + " " + _split[6] + " " + (int.Parse(_split[7]) >= 2 ? "1" : "0"));
                    break;
            }

        }
        // The converted text has no BOMBS, CAMERA, ZONES_COUNT, DECOR or POINTS section.
        // FromString therefore leaves the bomb, camera, zone-count and point fields as they were
        // and produces empty decor and zone-object arrays.
        return (string[])lines3.ToBuiltin(typeof(string));
    }

    public virtual void FromString(string data)
    {
        string[] lines = Regex.Split(data, "\n");
        // Version 2 text is recognised only when its very first line is exactly "v.2.0".
        if (lines[0] == "v.2.0")
            lines = ConvertFrom2To3(lines);

        Array beamParams = new Array();
        Array zoneParams = new Array();
        Array pileParams = new Array();
        Array decorParams = new Array();
        Array zoneObjectParams = new Array();

        FILE_MODE mode = FILE_MODE.DEFAULT;
        FILE_MODE fileMode;
        string[] pointValues;
        int i;
        for (i = 0; i < (lines.Length); i++) {
            // Cuts off everything from " //" onward, which removes the tags ToString appends.
            // Lines that end up empty are skipped.
            lines[i] = Regex.Split(lines[i], " //")[0];
            if ((lines[i].Length) == 0) {
                continue;
            }
            // A line starting with '[' counts as a header. It changes the mode only if it exactly
            // matches a FILE_MODE name among the integer values DEFAULT through POINTS. An unknown
            // header keeps the previous mode, and a header line is never parsed as data.
            if ((lines[i])[0] == '[') {
                for (fileMode = FILE_MODE.DEFAULT; (int)(fileMode) <= (int)(FILE_MODE.POINTS); fileMode++) {
                    if ((lines[i]) == ('[' + (fileMode).ToString() + ']')) {
                        mode = fileMode;
                    }
                }
                continue;
            }
            // In the single-value sections (BOMBS, HEIGHT, CAMERA, ZONES_COUNT, POINTS), each data
            // line overwrites the field, so the last line wins. In the list sections, each line
            // adds one entry.
            switch (mode) {
                case FILE_MODE.BOMBS:
                    bombCountParameter = new BombCountParameter(lines[i]);
                    break;
                case FILE_MODE.HEIGHT:
                    heightParameter = UnityBuiltins.parseFloat(lines[i]);
                    break;
                case FILE_MODE.CAMERA:
                    cameraStartPosition = new CameraStartPosition(lines[i]);
                    break;
                case FILE_MODE.BEAMS:
                    beamParams.Add(new BeamParameter(lines[i]));
                    break;
                case FILE_MODE.ZONES:
                    zoneParams.Add(new ZoneParameter(lines[i]));
                    break;
                case FILE_MODE.ZONES_COUNT:
                    requiredGreenZoneCount = int.Parse(lines[i]);
                    break;
                case FILE_MODE.ZONE_OBJ:
                    zoneObjectParams.Add(new ZoneObjectParameter(lines[i]));
                    break;
                case FILE_MODE.PILES:
                    pileParams.Add(new PileParameter(lines[i]));
                    break;
                case FILE_MODE.DECOR:
                    decorParams.Add(new DecorParameter(lines[i]));
                    break;
                case FILE_MODE.POINTS: // POINTS
                    starPoints = new int[2];
                    // The array is rebuilt for each POINTS line, so a missing second value stays
                    // 0. For example, "5" gives {5, 0}.
                    pointValues = lines[i].Split(new char[] { ' ' });
                    if (pointValues.Length >= 1)
                        starPoints[0] = int.Parse(pointValues[0]);
                    if (pointValues.Length >= 2)
                        starPoints[1] = int.Parse(pointValues[1]);
                    break;
            }
        }
        // All five arrays are replaced outright, so a section missing from the text yields an
        // empty array rather than keeping earlier contents.
        beamParameters = (BeamParameter[])(beamParams.ToBuiltin(typeof(BeamParameter)));
        zoneParameters = (ZoneParameter[])(zoneParams.ToBuiltin(typeof(ZoneParameter)));
        pileParameters = (PileParameter[])(pileParams.ToBuiltin(typeof(PileParameter)));
        decorParameters = (DecorParameter[])(decorParams.ToBuiltin(typeof(DecorParameter)));
        zoneObjectParameters = (ZoneObjectParameter[])(zoneObjectParams.ToBuiltin(typeof(ZoneObjectParameter)));

    }

    /// <summary>
    /// Overridable builder hooks. CreateObjects keeps the beam, zone and zone-object results in
    /// lists and discards the pile and decor results.
    /// </summary>
    [Boo.Lang.DuckTypedAttribute()]
    protected virtual object CreateBeam(BeamParameter param)
    {
        return null;
    }

    [Boo.Lang.DuckTypedAttribute()]
    protected virtual object CreateZone(ZoneParameter param)
    {
        return null;
    }

    /// <summary>
    /// Gets every zone already built, in ZONES line order, so an override can pick one by its
    /// index.
    /// </summary>
    [Boo.Lang.DuckTypedAttribute()]
    protected virtual object CreateZoneObject(ZoneObjectParameter param, Array zones)
    {
        return null;
    }

    [Boo.Lang.DuckTypedAttribute()]
    protected virtual object CreatePile(PileParameter param)
    {
        return null;
    }

    [Boo.Lang.DuckTypedAttribute()]
    protected virtual object CreateDecor(DecorParameter param)
    {
        return null;
    }

    protected virtual void CreateObjects()
    {
        // Clears existing children first, then builds beams, zones, zone objects, piles and decor
        // in that order. Zones must come before zone objects because each zone-object call
        // receives the complete zone list.
        Clear();
        Array beamArray = new Array();
        foreach (BeamParameter beamParameter in beamParameters)
        {
            beamArray.Add(CreateBeam(beamParameter));
        }
        Array zoneArray = new Array();
        foreach (ZoneParameter zoneParameter in this.zoneParameters)
        {
            zoneArray.Add(CreateZone(zoneParameter));
        }
        Array zoneObjectArray = new Array();
        foreach (ZoneObjectParameter zoneObjectParameter in zoneObjectParameters)
        {
            zoneObjectArray.Add(CreateZoneObject(zoneObjectParameter, zoneArray));
        }
        foreach (PileParameter pileParameter in pileParameters)
        {
            CreatePile(pileParameter);
        }
        foreach (DecorParameter decorParameter in decorParameters)
        {
            CreateDecor(decorParameter);
        }
    }
}
