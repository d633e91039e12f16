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
        float num = 0.2f;
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(gameObject.transform.position - (Vector3.up * num), gameObject.transform.position + (Vector3.up * num));
        Gizmos.DrawLine(gameObject.transform.position - (Vector3.right * num), gameObject.transform.position + (Vector3.right * num));
        Gizmos.DrawLine(gameObject.transform.position - (Vector3.forward * num), gameObject.transform.position + (Vector3.forward * num));
        Gizmos.DrawWireSphere(gameObject.transform.position, num * 0.5f);
    }
}
