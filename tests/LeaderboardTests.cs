/*
 * Drives the leaderboard scenes through the host and checks their lists. A Facebook login replaces
 * the login panel with friends' scores and posts the saved high score. The world tab lists posted
 * scores without the country digits they were posted with. A plain test screen fetches scores
 * through its GUI buttons into profile rows.
 */
using System.IO;
using Xunit;

public class LeaderboardTests
{
    [Fact]
    public void FacebookLoginPostsTheHighScoreAndListsTheFriendsScores()
    {
        // The first show comes before the login and the second after it. The last click opens the
        // platform leaderboard.
        var output = Play.Run("click Leaderboard;wait 1;show;click FacebookLogin/Login;wait 1;show;click NativeLeaderboard", Play.SaveWithHighScore(42));
        Assert.Contains("scene Leaderboard", output);
        Assert.Contains("Canvas/FacebookLogin/Login", Play.Shown(output, 0));
        // Before login the player's own row has no name.
        Assert.Contains("MyScore/Name: ???", Play.Shown(output, 0));
        var list = Play.Shown(output, 1);
        Assert.DoesNotContain("FacebookLogin", list);
        Assert.Contains("Friends/List/ScoreRow(Clone)/Number: 1.", list);
        Assert.Contains("Friends/List/ScoreRow(Clone)/Name: Player", list);
        Assert.Contains("Friends/List/ScoreRow(Clone)/Score: 42", list);
        // The player's only score ranks first among the friends.
        Assert.Contains("MyScore/Number: 1.", list);
        Assert.Contains("MyScore/Score: 42", list);
        Assert.Contains("[gameservices] leaderboard OrdinaryRanking", output);
    }

    [Fact]
    public void TheWorldTabListsThePostedScoresWithoutTheirCountryDigits()
    {
        // Logs in, returns to the menu (show 0), then opens the world tab (show 1).
        var output = Play.Run("click Leaderboard;wait 1;click FacebookLogin/Login;wait 1;click Back;wait 1;show;click Leaderboard;wait 1;click WorldTab;wait 1;show", Play.SaveWithHighScore(42));
        // Posted with country digits 000, as no location is given.
        Assert.Contains("[gameservices] score 42000 on WorldRanking", output);
        Assert.Contains("Menu/ThemeName: GALAXY", Play.Shown(output, 0));
        var list = Play.Shown(output, 1);
        Assert.Contains("World/List/ScoreRow(Clone)/Number: 1", list);
        Assert.Contains("World/List/ScoreRow(Clone)/Name: Player", list);
        // The world list strips the country digits and shows 42000 as 42.
        Assert.Contains("World/List/ScoreRow(Clone)/Score: 42", list);
        Assert.DoesNotContain("GPSLogin", list);

        // A zero score is listed, and signing in on the world tab fetches the scores.
        output = Play.Run("click Leaderboard;wait 1;click FacebookLogin/Login;wait 1;click Back;wait 1;click Settings;wait 1;click SignInOut;click PopupSettings(Clone)/Main/Close;wait 1;"
            + "click Leaderboard;wait 1;click WorldTab;wait 1;click GPSLogin/Login;wait 1;show");
        list = Play.Shown(output);
        // A player with no high score still appears, with 0.
        Assert.Contains("World/List/ScoreRow(Clone)/Score: 0", list);
        Assert.DoesNotContain("GPSLogin", list);
    }

    [Fact]
    public void TheTestScreenFetchesTheScoresIntoProfileRows()
    {
        var save = Play.SaveWithHighScore(42);
        // The LeaderboardTest scene's GUI buttons are pressed by their labels. Its Main Menu
        // button loads the Menu scene.
        var output = Play.Run("show;gui Login Facebook;gui Retrive FB Me Scores;gui Retrive FB Scores;wait 1;show;gui Load GPS Scores;gui Main Menu;wait 1", save, "LeaderboardTest");
        // Each show lists the GUI buttons with a "gui" prefix.
        Assert.Contains("gui    Login Facebook", Play.Shown(output, 0));
        Assert.Contains("facebook loaded score : 42", output);
        Assert.Contains("Profiles/Profile(Clone)/Label: Player:42", Play.Shown(output, 1));
        // Once logged in, the login button offers a logout instead.
        Assert.Contains("gui    Logout Facebook", Play.Shown(output, 1));
        // A fetched row prints as name, score, an empty field, then rank.
        Assert.Contains("[Index 0]: Player, 42, , 1.", output);
        Assert.Contains("scene Menu", output);

        // A null save folder gives a fresh one, so the score fetched is 0.
        output = Play.Run("gui Login Facebook;wait 1;gui Load GPS Scores", null, "LeaderboardTest");
        Assert.Contains("[Index 0]: Player, 0, , 1.", output);
    }
}
