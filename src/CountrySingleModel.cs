/*
 * Serializable pairing of an ISO country code with its texture.
 */
using UnityEngine;

[System.Serializable]
public class CountrySingleModel {
    public string isoCode;
    public Texture texture;
}
