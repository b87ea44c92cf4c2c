/*
 * One score entry with its user; rank and spriteProfile are excluded from serialization and keep
 * their defaults until assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class FacebookScoreModel
{
    public int score;
    public FacebookScoreUserModel user;
    [NonSerialized]public int rank;
    [NonSerialized]public Sprite spriteProfile;

    public int GetScore()
    {
        return score;
    }

    public FacebookScoreUserModel GetUser()
    {
        return user;
    }
}
