/*
 * Wraps a serializable list of score entries; GetData returns that same list, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FacebookScoreDataModel
{
    public List<FacebookScoreModel> data;

    public List<FacebookScoreModel> GetData()
    {
        return data;
    }
}
