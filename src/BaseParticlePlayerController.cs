/*
 * Base class for the per-theme player particle controllers, each of which refreshes itself on
 * request.
 */
using UnityEngine;


public abstract class BaseParticlePlayerController : MonoBehaviour {
    public abstract void RefreshTheme();
}
