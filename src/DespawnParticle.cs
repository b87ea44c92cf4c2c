/*
 * Whenever this object is enabled, it returns itself to the Lean pool after `time` seconds.
 */
using UnityEngine;
using Lean;

public class DespawnParticle : MonoBehaviour
{
    public float    time;

    void OnEnable()
    {
        LeanPool.Despawn(this.gameObject, time);
    }
}
