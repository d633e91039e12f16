/*
 * Holds one bomb type's push force, explosion radius and break force, all set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class BombParameter
{
    public float pushForce, explosionRadius;
    public float breakForce;
    public BombParameter(float pushForce, float explosionRadius, float breakForce)
    {
        this.pushForce = pushForce;
        this.explosionRadius = explosionRadius;
        this.breakForce = breakForce;
    }
}
