/*
 * Drives the ranking screens against a running ranking server. Post seeds entries under chosen
 * user tokens, Rows flattens the shown ranking into one line, and UserInfo reads what the server
 * keeps for the game's own token. The first test checks the order, the player's highlight, the cut
 * after twenty rows and the offline message. The second checks name checks on the finish panel,
 * then the posted score and the reloaded list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The online ranking, played through the scenes against the ranking server stand-in.</summary>
public class RankingTests : SceneTest
{
    readonly HttpClient server = RankingServerProcess.Client();

    void Post(string token, string name, int score, int songId)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, "post-ranking")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["name"] = name, ["score"] = score.ToString(), ["song_id"] = songId.ToString(), ["character_id"] = "2",
            }),
        };
        // The token header decides which user the entry belongs to, so posting with
        // CacheUser.token makes that entry the game's own player.
        request.Headers.Add("User-Token", token);
        // .Result blocks until the reply arrives, and EnsureSuccessStatusCode throws on a
        // non-success status, so a seed the server refuses fails the test at once.
        server.SendAsync(request).Result.EnsureSuccessStatusCode();
    }

    /// <summary>The ranking rows that `show` lists, "*" before a highlighted one: "1. Ren 300 * 2. Aoi 150".</summary>
    static string Rows()
    {
        // A line becomes "*" when it lists a highlight image. Otherwise it becomes the quoted
        // value of a txt_rank, txt_name or txt_score line, or "" when none matches; those empty
        // parts are dropped below.
        IEnumerable<string> shown = Commands.Show().Split('\n')
            .Select(line => line.Contains("image highlight") ? "*" : Regex.Match(line, "txt_(?:rank|name|score): \"(.*)\"").Groups[1].Value);
        return string.Join(" ", shown.Where(part => part != ""));
    }

    [Fact]
    public void ConfirmRankingListsEntriesBestFirstWithThePlayerHighlighted()
    {
        Post("ren", "Ren", 300, 1);
        Post("mio", "Mio", 200, 1);
        Post("kai", "Kai", 100, 1);
        // Aoi's 150 is posted under the player's own token, so she sits third, between 200 and
        // 100, and her row is the highlighted one.
        Post(CacheUser.token, "Aoi", 150, 1);
        ToSongSelection();
        Run("drag scrollSnapRect 0 200", "wait 1", "click btnSelected", "click btnRanking");
        Assert.Equal("1. Ren 300 2. Mio 200 * 3. Aoi 150 4. Kai 100", Rows());

        // Twenty-one scores from 1001 to 1021 push Aoi from third to 24th, past the twenty rows
        // listed, so her row follows a ~~~ part after row 20.
        for (int i = 1; i <= 21; i++)
            Post("p" + i, "P" + i, 1000 + i, 1);
        Run("click btnExit", "click btnRanking");
        Assert.StartsWith("1. P21 1021", Rows());
        Assert.EndsWith("20. P2 1002 ~~~ * 24. Aoi 150", Rows());

        // With the network off, the ranking shows the no-connection message instead of rows.
        Run("click btnExit", "network off", "click btnRanking");
        Assert.Contains("content: \"インターネット の 接続なし!\"", Commands.Show());
    }

    [Fact]
    public void FinishPanelChecksTheNameThenPostsTheScoreAndReloadsTheRanking()
    {
        PlayerPrefs.SetInt("FirstGame", 1);
        ToSongSelection();
        Run("click btnSelected", "click btnOk", "wait 2.8");
        TapShownNote();
        Run("wait 14");
        GameSetup.Instance.finishPanel.SetActive(false);
        GameSetup.Instance.finishPanel.SetActive(true);
        Run("click btnInputRanking", "click btnOkName");
        Assert.Contains("txtMessage: \"ユーザー名は必須です\"", Commands.Show());
        Run("type inputName Aoi★", "click btnOkName");
        Assert.Contains("txtMessage: \"ユーザー名は特殊文字が使って出来ません\"", Commands.Show());
        // Both rejected names leave the server's record empty: no name and a score of 0.
        Assert.Equal("{\"data\":{\"name\":\"\",\"score\":0}}", UserInfo());

        // The half second gives the post and the reload time to finish before the record and the
        // list are read.
        Run("type inputName あおい7", "click btnOkName", "wait 0.5");
        Assert.Equal("{\"data\":{\"name\":\"あおい7\",\"score\":100}}", UserInfo());
        Assert.Matches(@"\* \d+\. あおい7 100", Rows());
        // The name appears once, so the reload did not list the new score twice.
        Assert.Single(Regex.Matches(Rows(), "あおい7"));
        // After a successful post the button is no longer interactable, so the same score cannot
        // be posted again.
        Assert.Contains("btnInputRanking: button (not interactable)", Commands.Show());
    }

    string UserInfo()
    {
        // Asks for the record of song 0, the song the second test plays after the base resets the
        // selection.
        var request = new HttpRequestMessage(HttpMethod.Get, "user/info?song_id=0");
        request.Headers.Add("User-Token", CacheUser.token);
        return server.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
    }
}
