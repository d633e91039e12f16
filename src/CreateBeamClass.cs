/*
 * Builds Unity meshes for straight beams that run along the local y axis and are centred on the
 * origin. There are three shapes: a steel beam whose cross-section is a widthBeam square with a
 * rectangular notch cut into the middle half of each z-facing side; the same profile split by a
 * middle ring into two bone-weighted sections; and a plain square-section wooden box. Each builder
 * lists the corner points once, then copies them per face so every face gets its own flat normal
 * and UVs, and assigns vertices, normals, UVs and triangles to a new Mesh. Only endLengthBeam
 * minus startLengthBeam shapes the geometry; the absolute start and end values feed only the u
 * coordinate, so beams laid end to end continue the texture across their shared boundary. Vertices
 * are assigned first because Unity checks the other per-vertex arrays and the triangle indices
 * against the vertex count.
 */
using UnityEngine;

/// <summary>
/// Holds only static builders and no instance state; each call allocates a fresh Mesh, keeps no
/// reference to it, and leaves it to the caller to destroy when no longer used.
/// </summary>
[System.Serializable]
public class CreateBeamClass
{
    /// <summary>
    /// The outline has 12 corners, listed as rawVerts 0–11 at y = −lengthBeam/2 and again as 12–23
    /// at +lengthBeam/2. The output has 72 vertices: the bottom cap, the top cap, then 12
    /// four-vertex side faces, one per outline edge including the closing edge from 11 to 0. The
    /// top cap lists its ring as 13, 12, 23 … 14, which mirrors the outline across z = 0. The
    /// profile is symmetric in z, so the same triangle pattern shifted by 12 covers it, but with
    /// reversed winding, matching its +y normals.
    /// </summary>
    public static Mesh SteelMesh(float startLengthBeam, float endLengthBeam, float widthBeam)
    {
        // 最終的なメッシュを格納する変数
        Mesh mesh = new Mesh();

        // Beamの全体長
        float lengthBeam = endLengthBeam - startLengthBeam;

        // 頂点配列を生成
        Vector3[] rawVerts = new Vector3[] {
            new Vector3(widthBeam / 2, -lengthBeam / 2,  widthBeam / 2), //0
            new Vector3(widthBeam / 2, -lengthBeam / 2, -widthBeam / 2), //1
            new Vector3(widthBeam / 4, -lengthBeam / 2, -widthBeam / 2), //2
            new Vector3(widthBeam / 4, -lengthBeam / 2, -widthBeam / 4), //3
            new Vector3(-widthBeam / 4, -lengthBeam / 2, -widthBeam / 4), //4
            new Vector3(-widthBeam / 4, -lengthBeam / 2, -widthBeam / 2), //5
            new Vector3(-widthBeam / 2, -lengthBeam / 2, -widthBeam / 2), //6  
            new Vector3(-widthBeam / 2, -lengthBeam / 2,  widthBeam / 2), //7
            new Vector3(-widthBeam / 4, -lengthBeam / 2,  widthBeam / 2), //8  
            new Vector3(-widthBeam / 4, -lengthBeam / 2,  widthBeam / 4), //9
            new Vector3(widthBeam / 4, -lengthBeam / 2,  widthBeam / 4), //10
            new Vector3(widthBeam / 4, -lengthBeam / 2,  widthBeam / 2), //11
            new Vector3(widthBeam / 2,  lengthBeam / 2,  widthBeam / 2), //12
            new Vector3(widthBeam / 2,  lengthBeam / 2, -widthBeam / 2), //13
            new Vector3(widthBeam / 4,  lengthBeam / 2, -widthBeam / 2), //14
            new Vector3(widthBeam / 4,  lengthBeam / 2, -widthBeam / 4), //15
            new Vector3(-widthBeam / 4,  lengthBeam / 2, -widthBeam / 4), //16
            new Vector3(-widthBeam / 4,  lengthBeam / 2, -widthBeam / 2), //17
            new Vector3(-widthBeam / 2,  lengthBeam / 2, -widthBeam / 2), //18
            new Vector3(-widthBeam / 2,  lengthBeam / 2,  widthBeam / 2), //19
            new Vector3(-widthBeam / 4,  lengthBeam / 2,  widthBeam / 2), //20
            new Vector3(-widthBeam / 4,  lengthBeam / 2,  widthBeam / 4), //21
            new Vector3(widthBeam / 4,  lengthBeam / 2,  widthBeam / 4), //22
            new Vector3(widthBeam / 4,  lengthBeam / 2,  widthBeam / 2) //23
        };
        // 各面の頂点
        Vector3[] vertices = new Vector3[] {
            rawVerts[0], rawVerts[1], rawVerts[2],  rawVerts[3],  rawVerts[4],  rawVerts[5],
            rawVerts[6], rawVerts[7], rawVerts[8],  rawVerts[9],  rawVerts[10], rawVerts[11],
            rawVerts[13], rawVerts[12],rawVerts[23], rawVerts[22], rawVerts[21], rawVerts[20], 
            rawVerts[19], rawVerts[18],rawVerts[17], rawVerts[16], rawVerts[15], rawVerts[14],//上面
            rawVerts[0], rawVerts[1], rawVerts[12], rawVerts[13], //右面
            rawVerts[1], rawVerts[2], rawVerts[13], rawVerts[14], //右2面
            rawVerts[2], rawVerts[3], rawVerts[14], rawVerts[15], //右3面
            rawVerts[3], rawVerts[4], rawVerts[15], rawVerts[16], //右4面
            rawVerts[4], rawVerts[5], rawVerts[16], rawVerts[17], //右5面
            rawVerts[5], rawVerts[6], rawVerts[17], rawVerts[18], //右6面
            rawVerts[6], rawVerts[7], rawVerts[18], rawVerts[19], //右7面
            rawVerts[7], rawVerts[8], rawVerts[19], rawVerts[20], //右8面
            rawVerts[8], rawVerts[9], rawVerts[20], rawVerts[21], //右9面
            rawVerts[9], rawVerts[10],rawVerts[21], rawVerts[22], //右10面
            rawVerts[10],rawVerts[11],rawVerts[22], rawVerts[23], //右11面
            rawVerts[11],rawVerts[0], rawVerts[23], rawVerts[12]  //右12面
        };
        // n頂点を Mesh に登録
        mesh.vertices = vertices;

        // Normals are flat per face, which is why corners are duplicated rather than shared.
        // Bottom-cap vertices get −y, top-cap vertices +y, and each 4-vertex side face gets the
        // outward normal of its edge. The outer sides face ±x or ±z, while the notch walls face
        // into the notch. For example, the edge from corner 2 to 3 lies at x = +w/4 and points −x,
        // and the edge from 3 to 4 lies at z = −w/4 and points −z. The order must match the vertex
        // array entry for entry, 72 in all.
        Vector3[] normals = new Vector3[] {
            -Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,
            -Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,
            Vector3.up,  Vector3.up,  Vector3.up,  Vector3.up,  Vector3.up,  Vector3.up,  
            Vector3.up,  Vector3.up,  Vector3.up, Vector3.up,   Vector3.up, Vector3.up,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right, //右面
            -Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,//右2面
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, //右3面        
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, //右4面
            Vector3.right, Vector3.right, Vector3.right, Vector3.right, //右5面
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, //右6面
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, //右7面
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, //右8面
            Vector3.right, Vector3.right, Vector3.right, Vector3.right, //右9面
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, //右10面
            -Vector3.right, -Vector3.right, -Vector3.right,-Vector3.right, //右11面
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward //右12面
        };
        // Unity rejects a normals array whose length differs from the vertex count, so this relies
        // on both arrays holding 72 entries.
        mesh.normals = normals;


        // オフセット量
        float yOffset = 0.2f / widthBeam;
        // u along the beam is the absolute length position scaled by 0.2 per widthBeam. For
        // example, widthBeam 0.5 gives yOffset 0.4, so a beam from 1 to 3 spans u 0.4 to 1.2; how
        // values past 1 look depends on the texture's wrap mode. A widthBeam of zero makes yOffset
        // infinite and the UVs non-finite.
        float bottomStartLength = startLengthBeam * yOffset;
        // Uses the same scale, so a next beam starting at length 3 begins at u 1.2, exactly where
        // this one ends.
        float bottomEndLength = endLengthBeam * yOffset;

        // The steel texture is laid out as a 24 by 24 grid in which a quarter of widthBeam spans
        // one cell, so a full width spans four cells.
        float Ratio = 0.041666668f; //24分の1

        // 各面の UV 座標
        Vector2[] rawUV = new Vector2[]
        {//左
            new Vector2(0*Ratio,24*Ratio), new Vector2(4*Ratio,24*Ratio),new Vector2(8*Ratio,24*Ratio),//0 //1 //2
            new Vector2(0*Ratio,23*Ratio), new Vector2(1*Ratio,23*Ratio), new Vector2(3*Ratio,23*Ratio), new Vector2(4*Ratio,23*Ratio), new Vector2(5*Ratio,23*Ratio), new Vector2(7*Ratio,23*Ratio), new Vector2(8*Ratio,23*Ratio),//3 //4 //5 //6 //7 //8 //9
            new Vector2(0*Ratio,21*Ratio), new Vector2(1*Ratio,21*Ratio), new Vector2(3*Ratio,21*Ratio), new Vector2(4*Ratio,21*Ratio), new Vector2(5*Ratio,21*Ratio), new Vector2(7*Ratio,21*Ratio), new Vector2(8*Ratio,21*Ratio),//10 //11 //12 //13 //14 //15 //16
            new Vector2(0*Ratio,20*Ratio), new Vector2(4*Ratio,20*Ratio),new Vector2(8*Ratio,20*Ratio) //17 //18 //19
            ,//右
            new Vector2(bottomStartLength,20*Ratio), new Vector2(bottomEndLength,20*Ratio), //20 //21 
            new Vector2(bottomStartLength,16*Ratio), new Vector2(bottomEndLength,16*Ratio), //22 //23 
            new Vector2(bottomStartLength,15*Ratio), new Vector2(bottomEndLength,15*Ratio), //24 //25
            new Vector2(bottomStartLength,14*Ratio), new Vector2(bottomEndLength,14*Ratio), //26 //27
            new Vector2(bottomStartLength,12*Ratio), new Vector2(bottomEndLength,12*Ratio), //28 //29
            new Vector2(bottomStartLength,11*Ratio), new Vector2(bottomEndLength,11*Ratio), //30 //31
            new Vector2(bottomStartLength,10*Ratio), new Vector2(bottomEndLength,10*Ratio), //32 //33
            new Vector2(bottomStartLength,6*Ratio), new Vector2(bottomEndLength,6*Ratio), //34 //35
            new Vector2(bottomStartLength,5*Ratio), new Vector2(bottomEndLength,5*Ratio), //36 //37
            new Vector2(bottomStartLength,4*Ratio), new Vector2(bottomEndLength,4*Ratio), //38 //39
            new Vector2(bottomStartLength,2*Ratio), new Vector2(bottomEndLength,2*Ratio), //40 //41
            new Vector2(bottomStartLength,1*Ratio), new Vector2(bottomEndLength,1*Ratio), //42 //43
            new Vector2(bottomStartLength,0*Ratio), new Vector2(bottomEndLength,0*Ratio) //44 //45
        };

        // Cap UVs map the outline into a 4-cell square at u 0 to 4/24, v 20/24 to 1. x maps to v,
        // with +w/2 at 24/24 and −w/2 at 20/24, and z maps to u, with +w/2 at 0 and −w/2 at 4/24;
        // corner 3 at (+w/4, −w/4) lands at (3/24, 23/24). The top cap reuses the same 12 entries
        // in the same order. Each side face then takes a band between two of the rows at 20, 16,
        // 15, 14, 12, 11, 10, 6, 5, 4, 2, 1 and 0 twenty-fourths.
        Vector2[] duv = new Vector2[]
        {
            rawUV[0],rawUV[1], rawUV[6],rawUV[5], rawUV[12],rawUV[13], rawUV[18],rawUV[17], rawUV[10],rawUV[11], rawUV[4],rawUV[3], rawUV[0],rawUV[1], rawUV[6],rawUV[5],
            rawUV[12],rawUV[13], rawUV[18],rawUV[17], rawUV[10],rawUV[11], rawUV[4],rawUV[3],
            rawUV[20], rawUV[22], rawUV[21], rawUV[23], rawUV[22], rawUV[24], rawUV[23], rawUV[25], rawUV[24], rawUV[26], rawUV[25], rawUV[27], rawUV[26], rawUV[28], rawUV[27], rawUV[29], rawUV[28], rawUV[30], rawUV[29], rawUV[31],
            rawUV[30], rawUV[32], rawUV[31], rawUV[33], rawUV[32], rawUV[34], rawUV[33], rawUV[35], rawUV[34], rawUV[36], rawUV[35], rawUV[37], rawUV[36], rawUV[38], rawUV[37], rawUV[39], rawUV[38], rawUV[40], rawUV[39], rawUV[41],
            rawUV[40], rawUV[42], rawUV[41], rawUV[43], rawUV[42], rawUV[44], rawUV[43], rawUV[45]
        };
        // Band heights follow face widths. The full-width outer sides take 4 cells (20→16 and
        // 10→6), the half-width notch floors 2 cells (14→12 and 4→2), and each quarter-width strip
        // 1 cell, so the 12 bands cover 20 cells for a perimeter of 5 × widthBeam. Each face's
        // four UVs run bottom-a, bottom-b, top-a, top-b to match its vertices: bottom vertices
        // take bottomStartLength and top vertices take bottomEndLength.
        mesh.uv = duv;

        // インデックスバッファの作成
        int[] indices = new int[] {
            0,11,10, 0,10,3, 0,3,1, 1,3,2, //左0,左1,左2,左3
            10,9,3, 3,9,4, //左4,左5
            4,6,5, 9,6,4, //左6, 左7
            9,7,6, 8,7,9, //左8, 左9
            12,23,22, 12,22,15, 12,15,13, 13,15,14, // 左10, 左11, 左12, 左13 
            22,21,15, 15,21,16, //左14, 左15
            16,18,17, 21,18,16, //左16, 左17
            21,19,18, 20,19,21, //左18, 左19
            24,25,27, 27,26,24, //右0, 右1
            28,29,31, 31,30,28, //右2, 右3
            32,33,35, 35,34,32, //右4, 右5
            36,37,39, 39,38,36, //右6, 右7
            40,41,43, 43,42,40, //右8, 右9
            44,45,47, 47,46,44, //右10, 右11
            48,49,51, 51,50,48, //右12, 右13
            52,53,55, 55,54,52, //右14, 右15
            56,57,59, 59,58,56, //右16, 右17
            60,61,63, 63,62,60, //右18, 右19
            64,65,67, 67,66,64, //右20, 右21
            68,69,71, 71,70,68 //右22, 右23
        };
        // Mesh にインデックスを登録
        mesh.triangles = indices;
        // Triangles were set last, after every per-vertex array. Each side quad at base b splits
        // into (b, b+1, b+3) and (b+3, b+2, b), and assigning the triangles also makes Unity
        // recompute the bounds.
        return mesh;
    }
    /// <summary>
    /// Uses the same profile with a third ring at y = bendPosition (rawVerts 12–23) between the
    /// bottom ring (0–11) and the top ring (24–35); caps close only the two ends. Each of the 12
    /// side faces gets 12 vertices, giving 24 + 144 = 168. Those vertices form a bottom-to-bend
    /// quad, a quad whose four corners all sit on the bend ring, and a bend-to-top quad.
    /// bendPosition is in mesh space, so the bend ring lies between the caps only for values within
    /// ±lengthBeam/2.
    /// </summary>
    public static Mesh SteelBendMesh(float startLengthBeam, float endLengthBeam, float bendPosition, float widthBeam)
    {
        // 最終的なメッシュを格納する変数
        Mesh mesh = new Mesh();

        // Beamの全体長
        float lengthBeam = endLengthBeam - startLengthBeam;
        // Converts the mesh-space bend height to the absolute length measure used by start and end
        // by adding the beam's midpoint, so the bend ring's u falls between theirs. Example: start
        // 0, end 4 and bendPosition −1 give midpoint 2 and bendLengthBeam 1. The rings then sit at
        // y −2, −1 and 2, so the bend is a quarter of the way along, and with widthBeam 0.5 the u
        // values are 0, 0.4 and 1.6.
        float bendLengthBeam = bendPosition + (startLengthBeam + endLengthBeam) / 2;

        // 頂点配列を生成
        Vector3[] rawVerts = new Vector3[] {
            new Vector3(widthBeam / 2, -lengthBeam / 2,  widthBeam / 2), //0
            new Vector3(widthBeam / 2, -lengthBeam / 2, -widthBeam / 2), //1
            new Vector3(widthBeam / 4, -lengthBeam / 2, -widthBeam / 2), //2
            new Vector3(widthBeam / 4, -lengthBeam / 2, -widthBeam / 4), //3
            new Vector3(-widthBeam / 4, -lengthBeam / 2, -widthBeam / 4), //4
            new Vector3(-widthBeam / 4, -lengthBeam / 2, -widthBeam / 2), //5
            new Vector3(-widthBeam / 2, -lengthBeam / 2, -widthBeam / 2), //6  
            new Vector3(-widthBeam / 2, -lengthBeam / 2,  widthBeam / 2), //7
            new Vector3(-widthBeam / 4, -lengthBeam / 2,  widthBeam / 2), //8  
            new Vector3(-widthBeam / 4, -lengthBeam / 2,  widthBeam / 4), //9
            new Vector3(widthBeam / 4, -lengthBeam / 2,  widthBeam / 4), //10
            new Vector3(widthBeam / 4, -lengthBeam / 2,  widthBeam / 2), //11
            new Vector3(widthBeam / 2,  bendPosition,  widthBeam / 2), //12
            new Vector3(widthBeam / 2,  bendPosition, -widthBeam / 2), //13
            new Vector3(widthBeam / 4,  bendPosition, -widthBeam / 2), //14
            new Vector3(widthBeam / 4,  bendPosition, -widthBeam / 4), //15
            new Vector3(-widthBeam / 4,  bendPosition, -widthBeam / 4), //16
            new Vector3(-widthBeam / 4,  bendPosition, -widthBeam / 2), //17
            new Vector3(-widthBeam / 2,  bendPosition, -widthBeam / 2), //18
            new Vector3(-widthBeam / 2,  bendPosition,  widthBeam / 2), //19
            new Vector3(-widthBeam / 4,  bendPosition,  widthBeam / 2), //20
            new Vector3(-widthBeam / 4,  bendPosition,  widthBeam / 4), //21
            new Vector3(widthBeam / 4,  bendPosition,  widthBeam / 4), //22
            new Vector3(widthBeam / 4,  bendPosition,  widthBeam / 2), //23
            new Vector3(widthBeam / 2,  lengthBeam / 2,  widthBeam / 2), //24
            new Vector3(widthBeam / 2,  lengthBeam / 2, -widthBeam / 2), //25
            new Vector3(widthBeam / 4,  lengthBeam / 2, -widthBeam / 2), //26
            new Vector3(widthBeam / 4,  lengthBeam / 2, -widthBeam / 4), //27
            new Vector3(-widthBeam / 4,  lengthBeam / 2, -widthBeam / 4), //28
            new Vector3(-widthBeam / 4,  lengthBeam / 2, -widthBeam / 2), //29
            new Vector3(-widthBeam / 2,  lengthBeam / 2, -widthBeam / 2), //30
            new Vector3(-widthBeam / 2,  lengthBeam / 2,  widthBeam / 2), //31
            new Vector3(-widthBeam / 4,  lengthBeam / 2,  widthBeam / 2), //32
            new Vector3(-widthBeam / 4,  lengthBeam / 2,  widthBeam / 4), //33
            new Vector3(widthBeam / 4,  lengthBeam / 2,  widthBeam / 4), //34
            new Vector3(widthBeam / 4,  lengthBeam / 2,  widthBeam / 2) //35
        };
        // 各面の頂点
        Vector3[] vertices = new Vector3[] {
            rawVerts[0], rawVerts[1], rawVerts[2],  rawVerts[3],  rawVerts[4],  rawVerts[5],
            rawVerts[6], rawVerts[7], rawVerts[8],  rawVerts[9],  rawVerts[10], rawVerts[11],
            rawVerts[25], rawVerts[24],rawVerts[35], rawVerts[34], rawVerts[33], rawVerts[32], 
            rawVerts[31], rawVerts[30],rawVerts[29], rawVerts[28], rawVerts[27], rawVerts[26],
            rawVerts[0], rawVerts[1], rawVerts[12], rawVerts[13], rawVerts[12], rawVerts[13], rawVerts[12], rawVerts[13], rawVerts[12], rawVerts[13], rawVerts[24], rawVerts[25], //左 
            rawVerts[1], rawVerts[2], rawVerts[13], rawVerts[14], rawVerts[13], rawVerts[14], rawVerts[13], rawVerts[14], rawVerts[13], rawVerts[14], rawVerts[25], rawVerts[26], //左2
            rawVerts[2], rawVerts[3], rawVerts[14], rawVerts[15], rawVerts[14], rawVerts[15], rawVerts[14], rawVerts[15], rawVerts[14], rawVerts[15], rawVerts[26], rawVerts[27], //左3        
            rawVerts[3], rawVerts[4], rawVerts[15], rawVerts[16], rawVerts[15], rawVerts[16], rawVerts[15], rawVerts[16], rawVerts[15], rawVerts[16], rawVerts[27], rawVerts[28], //左4
            rawVerts[4], rawVerts[5], rawVerts[16], rawVerts[17], rawVerts[16], rawVerts[17], rawVerts[16], rawVerts[17], rawVerts[16], rawVerts[17], rawVerts[28], rawVerts[29], //左5
            rawVerts[5], rawVerts[6], rawVerts[17], rawVerts[18], rawVerts[17], rawVerts[18], rawVerts[17], rawVerts[18], rawVerts[17], rawVerts[18], rawVerts[29], rawVerts[30], //左6
            rawVerts[6], rawVerts[7], rawVerts[18], rawVerts[19], rawVerts[18], rawVerts[19], rawVerts[18], rawVerts[19], rawVerts[18], rawVerts[19], rawVerts[30], rawVerts[31], //左7
            rawVerts[7], rawVerts[8], rawVerts[19], rawVerts[20], rawVerts[19], rawVerts[20], rawVerts[19], rawVerts[20], rawVerts[19], rawVerts[20], rawVerts[31], rawVerts[32], //左8
            rawVerts[8], rawVerts[9], rawVerts[20], rawVerts[21], rawVerts[20], rawVerts[21], rawVerts[20], rawVerts[21], rawVerts[20], rawVerts[21], rawVerts[32], rawVerts[33], //左9
            rawVerts[9], rawVerts[10],rawVerts[21], rawVerts[22], rawVerts[21], rawVerts[22], rawVerts[21], rawVerts[22], rawVerts[21], rawVerts[22], rawVerts[33], rawVerts[34], //左10
            rawVerts[10],rawVerts[11],rawVerts[22], rawVerts[23], rawVerts[22], rawVerts[23], rawVerts[22], rawVerts[23], rawVerts[22], rawVerts[23], rawVerts[34], rawVerts[35], //左11
            rawVerts[11],rawVerts[0], rawVerts[23], rawVerts[12], rawVerts[23], rawVerts[12], rawVerts[23], rawVerts[12], rawVerts[23], rawVerts[12], rawVerts[35], rawVerts[24]  //左12 
        };
        // n頂点を Mesh に登録
        mesh.vertices = vertices;

        // Follows the same per-face rule as the straight steel beam, but each side face repeats
        // its outward normal for all 12 of its vertices, so the array lines up with the 168-entry
        // vertex list.
        Vector3[] normals = new Vector3[] {
            -Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,
            -Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,-Vector3.up,
            Vector3.up,  Vector3.up,  Vector3.up,  Vector3.up,  Vector3.up,  Vector3.up,  
            Vector3.up,  Vector3.up,  Vector3.up, Vector3.up,   Vector3.up, Vector3.up,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, //右面
            -Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,//右2面
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, //右3面
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, //右4面
            Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, //右5面
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, //右6面
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, //右7面
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, //右8面
            Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, Vector3.right, //右9面
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, //右10面
            -Vector3.right, -Vector3.right, -Vector3.right,-Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right, //右11面
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward //右12面
        };
        // Must follow the vertex assignment; Unity rejects a length other than 168.
        mesh.normals = normals;


        // オフセット量
        float yOffset = 0.2f / widthBeam;
        // Uses the same 0.2-per-widthBeam scale as the straight beam, applied here to three length
        // positions.
        float bottomStartLength = startLengthBeam * yOffset;
        float bottomEndLength = endLengthBeam * yOffset;
        // Giving the bend ring its own u keeps both sections at 0.2 per widthBeam of their own
        // length. The lower section spans (bendPosition + lengthBeam/2) × yOffset, which is
        // exactly its geometric length scaled.
        float bendLength = bendLengthBeam * yOffset;

        // Uses the same 24-cell grid; rawUV 20–58 now holds three entries per row (start, bend,
        // end) for the same 13 v rows as the straight beam.
        float Ratio = 0.041666668f; //24分の1

        // 各面の UV 座標
        Vector2[] rawUV = new Vector2[]
        {//左
            new Vector2(0*Ratio,24*Ratio), new Vector2(4*Ratio,24*Ratio),new Vector2(8*Ratio,24*Ratio),//0 //1 //2
            new Vector2(0*Ratio,23*Ratio), new Vector2(1*Ratio,23*Ratio), new Vector2(3*Ratio,23*Ratio), new Vector2(4*Ratio,23*Ratio), new Vector2(5*Ratio,23*Ratio), new Vector2(7*Ratio,23*Ratio), new Vector2(8*Ratio,23*Ratio),//3 //4 //5 //6 //7 //8 //9
            new Vector2(0*Ratio,21*Ratio), new Vector2(1*Ratio,21*Ratio), new Vector2(3*Ratio,21*Ratio), new Vector2(4*Ratio,21*Ratio), new Vector2(5*Ratio,21*Ratio), new Vector2(7*Ratio,21*Ratio), new Vector2(8*Ratio,21*Ratio),//10 //11 //12 //13 //14 //15 //16
            new Vector2(0*Ratio,20*Ratio), new Vector2(4*Ratio,20*Ratio),new Vector2(8*Ratio,20*Ratio) //17 //18 //19
            ,//右
            new Vector2(bottomStartLength,20*Ratio), new Vector2(bendLength,20*Ratio), new Vector2(bottomEndLength,20*Ratio), //20 //21 //22
            new Vector2(bottomStartLength,16*Ratio), new Vector2(bendLength,16*Ratio), new Vector2(bottomEndLength,16*Ratio), //23 //24 //25
            new Vector2(bottomStartLength,15*Ratio), new Vector2(bendLength,15*Ratio), new Vector2(bottomEndLength,15*Ratio), //26 //27 //28
            new Vector2(bottomStartLength,14*Ratio), new Vector2(bendLength,14*Ratio), new Vector2(bottomEndLength,14*Ratio), //29 //30 //31
            new Vector2(bottomStartLength,12*Ratio), new Vector2(bendLength,12*Ratio), new Vector2(bottomEndLength,12*Ratio), //32 //33 //34
            new Vector2(bottomStartLength,11*Ratio), new Vector2(bendLength,11*Ratio), new Vector2(bottomEndLength,11*Ratio), //35 //36 //37
            new Vector2(bottomStartLength,10*Ratio), new Vector2(bendLength,10*Ratio), new Vector2(bottomEndLength,10*Ratio), //38 //39 //40
            new Vector2(bottomStartLength,6*Ratio), new Vector2(bendLength,6*Ratio), new Vector2(bottomEndLength,6*Ratio), //41 //42 //43
            new Vector2(bottomStartLength,5*Ratio), new Vector2(bendLength,5*Ratio), new Vector2(bottomEndLength,5*Ratio), //44 //45 //46
            new Vector2(bottomStartLength,4*Ratio), new Vector2(bendLength,4*Ratio), new Vector2(bottomEndLength,4*Ratio), //47 //48 //49
            new Vector2(bottomStartLength,2*Ratio), new Vector2(bendLength,2*Ratio), new Vector2(bottomEndLength,2*Ratio), //50 //51 //52
            new Vector2(bottomStartLength,1*Ratio), new Vector2(bendLength,1*Ratio), new Vector2(bottomEndLength,1*Ratio), //53 //54 //55
            new Vector2(bottomStartLength,0*Ratio), new Vector2(bendLength,0*Ratio), new Vector2(bottomEndLength,0*Ratio) //56 //57 //58
        };

        // Cap UVs are identical to the straight beam's. Each side face's 12 UVs mirror its vertex
        // pattern: the two bottom corners at start u, the eight bend-ring corners at bend u, and
        // the two top corners at end u, all within the face's v band. For example, the first face
        // takes rawUV 20 and 23 at start, four pairs of 21 and 24 at bend, and 22 and 25 at end,
        // on rows 20 and 16 twenty-fourths. The middle quad's corners all share bend u, so it maps
        // to a zero-width strip.
        Vector2[] duv = new Vector2[]
        {
            rawUV[0],rawUV[1],rawUV[6],rawUV[5],rawUV[12],rawUV[13],rawUV[18],rawUV[17],rawUV[10],rawUV[11],rawUV[4],rawUV[3],rawUV[0],rawUV[1],rawUV[6],rawUV[5],rawUV[12],rawUV[13],rawUV[18],rawUV[17],rawUV[10],rawUV[11],rawUV[4],rawUV[3],
            rawUV[20], rawUV[23], rawUV[21], rawUV[24], rawUV[21], rawUV[24], rawUV[21], rawUV[24], rawUV[21], rawUV[24], rawUV[22], rawUV[25],
            rawUV[23], rawUV[26], rawUV[24], rawUV[27], rawUV[24], rawUV[27], rawUV[24], rawUV[27], rawUV[24], rawUV[27], rawUV[25], rawUV[28],
            rawUV[26], rawUV[29], rawUV[27], rawUV[30], rawUV[27], rawUV[30], rawUV[27], rawUV[30], rawUV[27], rawUV[30], rawUV[28], rawUV[31],
            rawUV[29], rawUV[32], rawUV[30], rawUV[33], rawUV[30], rawUV[33], rawUV[30], rawUV[33], rawUV[30], rawUV[33], rawUV[31], rawUV[34],
            rawUV[32], rawUV[35], rawUV[33], rawUV[36], rawUV[33], rawUV[36], rawUV[33], rawUV[36], rawUV[33], rawUV[36], rawUV[34], rawUV[37],
            rawUV[35], rawUV[38], rawUV[36], rawUV[39], rawUV[36], rawUV[39], rawUV[36], rawUV[39], rawUV[36], rawUV[39], rawUV[37], rawUV[40],
            rawUV[38], rawUV[41], rawUV[39], rawUV[42], rawUV[39], rawUV[42], rawUV[39], rawUV[42], rawUV[39], rawUV[42], rawUV[40], rawUV[43],
            rawUV[41], rawUV[44], rawUV[42], rawUV[45], rawUV[42], rawUV[45], rawUV[42], rawUV[45], rawUV[42], rawUV[45], rawUV[43], rawUV[46],
            rawUV[44], rawUV[47], rawUV[45], rawUV[48], rawUV[45], rawUV[48], rawUV[45], rawUV[48], rawUV[45], rawUV[48], rawUV[46], rawUV[49],
            rawUV[47], rawUV[50], rawUV[48], rawUV[51], rawUV[48], rawUV[51], rawUV[48], rawUV[51], rawUV[48], rawUV[51], rawUV[49], rawUV[52],
            rawUV[50], rawUV[53], rawUV[51], rawUV[54], rawUV[51], rawUV[54], rawUV[51], rawUV[54], rawUV[51], rawUV[54], rawUV[52], rawUV[55],
            rawUV[53], rawUV[56], rawUV[54], rawUV[57], rawUV[54], rawUV[57], rawUV[54], rawUV[57], rawUV[54], rawUV[57], rawUV[55], rawUV[58]
        };
        // Set before triangles and bone weights, like the other 168-entry per-vertex arrays.
        mesh.uv = duv;

        // インデックスバッファの作成
        int[] indices = new int[] {
            0,11,10, 0,10,3, 0,3,1, 1,3,2, //左0,左1,左2,左3
            10,9,3, 3,9,4, //左4,左5
            4,6,5, 9,6,4, //左6, 左7
            9,7,6, 8,7,9, //左8, 左9
            12,23,22, 12,22,15, 12,15,13, 13,15,14, // 左10, 左11, 左12, 左13 
            22,21,15, 15,21,16, //左14, 左15
            16,18,17, 21,18,16, //左16, 左17
            21,19,18, 20,19,21, //左18, 左19
            //ここから全面
            24,25,27, 27,26,24, //右0, 右1
            28,29,31, 31,30,28, //右2, 右3
            32,33,35, 35,34,32, //右4, 右5
            36,37,39, 39,38,36, //右6, 右7
            40,41,43, 43,42,40, //右8, 右9
            44,45,47, 47,46,44, //右10, 右11
            48,49,51, 51,50,48, //右12, 右13
            52,53,55, 55,54,52, //右14, 右15
            56,57,59, 59,58,56, //右16, 右17
            60,61,63, 63,62,60, //右18, 右19
            64,65,67, 67,66,64, //右20, 右21
            68,69,71, 71,70,68, //右22, 右23
            72,73,75, 75,74,72, //右24, 右25
            76,77,79, 79,78,76, //右26, 右27
            80,81,83, 83,82,80, //右28, 右29
            84,85,87, 87,86,84, //右30, 右31
            88,89,91, 91,90,88, //右32, 右33
            92,93,95, 95,94,92, //右34, 右35
            96,97,99, 99,98,96, //右36, 右37
            100,101,103, 103,102,100, //右38, 右39
            104,105,107, 107,106,104, //右40, 右41
            108,109,111, 111,110,108, //右42, 右43
            112,113,115, 115,114,112, //右44, 右45
            116,117,119, 119,118,116, //右46, 右47
            120,121,123, 123,122,120, //右48, 右49
            124,125,127, 127,126,124, //右50, 右51
            128,129,131, 131,130,128, //右52, 右53
            132,133,135, 135,134,132, //右54, 右55
            136,137,139, 139,138,136, //右56, 右57
            140,141,143, 143,142,140, //右58, 右59
            144,145,147, 147,146,144, //右60, 右61
            148,149,151, 151,150,148, //右62, 右63
            152,153,155, 155,154,152, //右64, 右65
            156,157,159, 159,158,156, //右66, 右67
            160,161,163, 163,162,160, //右68, 右69
            164,165,167, 167,166,164 //右70, 右71
        };
        // Mesh にインデックスを登録
        mesh.triangles = indices;

        // Bone weights for bone0 and bone1
        BoneWeight[] rawWeights = new BoneWeight[2];
        // boneIndex0 points at the first entry of the renderer's bone list, and weight0 of 1 gives
        // that bone full influence. The other three slots keep the struct default of index 0 and
        // weight 0.
        rawWeights[0].boneIndex0 = 0; rawWeights[0].weight0 = 1f; // bone0
        // Every vertex therefore follows exactly one bone, either 0 or 1.
        rawWeights[1].boneIndex0 = 1; rawWeights[1].weight0 = 1f; // bone1

        // 頂点サイズは vertices の長さにあわせる (168 verts)
        BoneWeight[] boneWeights = new BoneWeight[] {
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],
            rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],
            rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0],rawWeights[0], rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1],rawWeights[1]
        };
        // The first 12 weights (bottom cap) use bone 0, the next 12 (top cap) bone 1, then each
        // side face has six on bone 0 and six on bone 1. So the bottom-to-bend quad (offsets 0–3)
        // follows bone 0 and the bend-to-top quad (8–11) follows bone 1. The middle quad has
        // offsets 4–5 on bone 0 and 6–7 on bone 1, so the bend ring exists once per bone. When the
        // bones move apart, that zero-area quad stretches to bridge the two copies rather than
        // leaving a gap. The length must equal 168.
        mesh.boneWeights = boneWeights;

        // The returned mesh carries weights for bone indices 0 and 1 only, so a renderer skinning
        // it needs at least two bones with bind poses matching them.
        return mesh;

    }
    /// <summary>
    /// Builds a box of widthBeam by lengthBeam by widthBeam centred on the origin. Its 8 corners
    /// are copied into 24 vertices as six 4-vertex faces (bottom, top, +z, −x, −z, +x), so each
    /// face has its own flat normal and UVs. The top face lists corners 5, 4, 7, 6, the bottom ring
    /// mirrored across x = 0, so the shared index pattern gives it the opposite winding.
    /// </summary>
    public static Mesh WoodMesh(float startLengthBeam, float endLengthBeam, float widthBeam)
    {
        // 最終的なメッシュを格納する変数
        Mesh mesh = new Mesh();

        // Beamの全体長
        float lengthBeam = endLengthBeam - startLengthBeam;

        // 8頂点を用意
        Vector3[] rawVerts = new Vector3[] {
            new Vector3(-widthBeam/2, -lengthBeam / 2, widthBeam / 2),  // 底面左前
            new Vector3(widthBeam / 2, -lengthBeam / 2, widthBeam / 2),  // 底面右前
            new Vector3(widthBeam / 2, -lengthBeam / 2, -widthBeam / 2),  // 底面右後
            new Vector3(-widthBeam / 2, -lengthBeam / 2, -widthBeam / 2),  // 底面左後
            new Vector3(-widthBeam / 2, lengthBeam / 2, widthBeam / 2),  // 上面左前
            new Vector3(widthBeam / 2, lengthBeam / 2, widthBeam / 2),  // 上面右前
            new Vector3(widthBeam / 2, lengthBeam / 2, -widthBeam / 2),  // 上面右後
            new Vector3(-widthBeam / 2, lengthBeam / 2, -widthBeam / 2)   // 上面左後
        };

        // 各面の頂点
        Vector3[] vertices = new Vector3[] {
            rawVerts[0], rawVerts[1], rawVerts[2],
            rawVerts[3],
            rawVerts[5], rawVerts[4],
            rawVerts[7], rawVerts[6],
            rawVerts[0], rawVerts[4], rawVerts[5], rawVerts[1],
            rawVerts[4], rawVerts[0], rawVerts[3], rawVerts[7],
            rawVerts[2], rawVerts[6], rawVerts[7], rawVerts[3],
            rawVerts[1], rawVerts[5], rawVerts[6], rawVerts[2]
        };
        // n頂点を Mesh に登録
        mesh.vertices = vertices;


        // The 24 normals follow the face order: −y for the bottom, +y for the top, then +z, −x, −z
        // and +x for the four sides. For example, vertices 8–11 (corners 0, 4, 5, 1) all lie at z
        // = +widthBeam/2.
        Vector3[] normals = new Vector3[] {
            -Vector3.up,-Vector3.up,-Vector3.up,
            -Vector3.up, 
            Vector3.up,  Vector3.up,  Vector3.up, Vector3.up, 
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward, 
            -Vector3.right,-Vector3.right,-Vector3.right,-Vector3.right,
            -Vector3.forward,-Vector3.forward,-Vector3.forward,-Vector3.forward,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right
        };
        // The length of 24 equals the vertex count, which Unity requires.
        mesh.normals = normals;


        // オフセット量
        float yOffset = 0.2f / widthBeam;
        // As in the steel builders, u grows by 0.2 per widthBeam of length. Each side band is also
        // 0.2 tall for one widthBeam, so the texture keeps its aspect. For example, widthBeam 0.5
        // over length 0 to 1 gives u 0 to 0.4 against a 0.2 band, the same 2 to 1 ratio as the
        // face.
        float bottomStartLength = startLengthBeam * yOffset;
        // A widthBeam of zero makes yOffset infinite and both values non-finite.
        float bottomEndLength = endLengthBeam * yOffset;


        // 各面の UV 座標
        Vector2[] rawUV = new Vector2[]
        {
            new Vector2(0,1f), new Vector2(0.2f,1f),new Vector2(0.2f*2,1f),
            new Vector2(0f,0.8f),new Vector2(0.2f,0.8f),new Vector2(0.2f*2,0.8f),
            new Vector2(bottomStartLength,0.8f),new Vector2(bottomEndLength,0.8f),
            new Vector2(bottomStartLength,0.6f),new Vector2(bottomEndLength,0.6f),
            new Vector2(bottomStartLength,0.4f),new Vector2(bottomEndLength,0.4f),
            new Vector2(bottomStartLength,0.2f),new Vector2(bottomEndLength,0.2f),
            new Vector2(bottomStartLength,0f),new Vector2(bottomEndLength,0f)
        };

        // The bottom cap maps to the square u 0–0.2, v 0.8–1, and the top cap to the next square,
        // u 0.2–0.4. The four sides stack downward in 0.2 bands: v 0.6–0.8 for +z, 0.4–0.6 for −x,
        // 0.2–0.4 for −z and 0–0.2 for +x. Each face's bottom-ring vertices take start u and its
        // top-ring vertices take end u; for example, vertex 9, top corner 4, gets
        // (bottomEndLength, 0.6).
        Vector2[] duv = new Vector2[]
        {
            rawUV[3], rawUV[4], rawUV[1],rawUV[0],
            rawUV[4],rawUV[5],rawUV[2],rawUV[1],
            rawUV[8], rawUV[9], rawUV[7],rawUV[6],
            rawUV[9],rawUV[8],rawUV[10],rawUV[11],
            rawUV[12],rawUV[13],rawUV[11],rawUV[10],
            rawUV[14],rawUV[15],rawUV[13],rawUV[12]
        };
        // All per-vertex arrays hold 24 entries and are set before the triangles.
        mesh.uv = duv;

        // インデックスバッファの作成
        int[] indices = new int[] {
            0, 3, 2, 2, 1, 0,
            4, 7, 6, 6, 5, 4,
            8, 11, 10, 10, 9, 8,
            12, 15, 14, 14, 13, 12,
            16, 19, 18, 18, 17, 16,
            20, 23, 22, 22, 21, 20
        };
        // Mesh にインデックスを登録
        mesh.triangles = indices;
        // Each face splits its 4 vertices as (b, b+3, b+2) and (b+2, b+1, b), and assigning those
        // triangles also makes Unity recompute the bounds.
        return mesh;
    }
}
