/*
 * Serializable user name and id, exposed through plain getter methods.
 */
using UnityEngine;

[System.Serializable]
public class FacebookScoreUserModel
{
    public string name;
    public string id;

    public string GetName()
    {
        return name;
    }

    public string GetId()
    {
        return id;
    }
}
