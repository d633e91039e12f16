/*
 * Spawns a GameObject named "HintEditor" that carries this component, and marks its position in
 * the scene view with a cyan gizmo made of three crossing axis lines and a small wire sphere.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HintEditorClass : MonoBehaviour
{
    public static HintEditorClass Create()
    {
        GameObject gameObject = new GameObject("HintEditor");
        return (HintEditorClass)gameObject.AddComponent(typeof(HintEditorClass));
    }

    public virtual void OnDrawGizmos()
    {
        // Each line runs 0.2 units either side of the centre, so it spans 0.4 units. The sphere's
        // radius is half the arm, 0.1.
        float armLength = 0.2f;
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(gameObject.transform.position - (Vector3.up * armLength), gameObject.transform.position + (Vector3.up * armLength));
        Gizmos.DrawLine(gameObject.transform.position - (Vector3.right * armLength), gameObject.transform.position + (Vector3.right * armLength));
        Gizmos.DrawLine(gameObject.transform.position - (Vector3.forward * armLength), gameObject.transform.position + (Vector3.forward * armLength));
        Gizmos.DrawWireSphere(gameObject.transform.position, armLength * 0.5f);
    }
}
