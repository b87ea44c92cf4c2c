/*
 * Moves a pooled missile along its own right axis each frame, so its rotation sets its direction.
 * When recycled, it stops moving, fades to transparent over 0.4 seconds with DOTween and then
 * deactivates. OnEnable clears the recycle flag and restores full color, so a reused missile moves
 * again and starts fully opaque.
 */
using UnityEngine;
using DG.Tweening;

public class Missile : MonoBehaviour {

    private bool isRecycling;

    public void setSpeed(float s){
        speed = s;
    }
    private float speed = 12;

    public SpriteRenderer spriteMissile;

    void OnEnable() {
        isRecycling = false;
		spriteMissile.color = Color.white;
	}

	// Update is called once per frame
	void Update () {
        if(!isRecycling){
		transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
	}
    public void Recycle(){
        isRecycling = true;
        spriteMissile.color = Color.white;
        DOTween.ToAlpha(()=>spriteMissile.color, x => spriteMissile.color = x, 0, 0.4f).OnComplete(OnRecycled);
    }
    private void OnRecycled(){
        gameObject.SetActive(false);
    }
}
