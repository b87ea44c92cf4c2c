/*
 * Read-only leaderboard entry. The only constructor fixes the score, name, country code and rank,
 * and they are exposed through getter properties named like methods, so nothing can change them
 * afterwards.
 */
using UnityEngine;

public class GPSUserScoreModel {

    private int score;
    private string name;
    private string countryCode;
    private int rank;

    public GPSUserScoreModel(int score, string name, string countryCode, int rank)
    {
        this.score = score;
        this.name = name;
        this.countryCode = countryCode;
        this.rank = rank;
    }

    public int GetScore
    {
        get
        {
            return score;
        }
    }

    public string GetName
    {
        get
        {
            return name;
        }
    }

    public string GetCountryCode
    {
        get
        {
            return countryCode;
        }
    }

    public int GetRank
    {
        get
        {
            return rank;
        }
    }
}
