/*
 * Holds an achievement id with a step count; the id constructor starts the count at 0, while the
 * empty constructor leaves the id null until it is set.
 */
using UnityEngine;

public class AchievementModel
{
    private string achievementId;
    private int step;

    public AchievementModel()
    {
    }

    public AchievementModel(string achievementId)
    {
        this.achievementId = achievementId;
        this.step = 0;
    }

    public string AchievementId
    {
        get
        {
            return achievementId;
        }

        set
        {
            achievementId = value;
        }
    }

    public int Step
    {
        get
        {
            return step;
        }

        set
        {
            step = value;
        }
    }
}
