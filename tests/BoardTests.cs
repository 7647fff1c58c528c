/*
 * Plays a match through the main menu and checks the gameboard: themes, the deal, the clock,
 * scoring, match endings, Skillz reports, both racks and the board's buttons. Each test begins
 * with Play, which boots with tournament settings, presses Play and runs the board's first frame.
 * Do then steps time and presses buttons, objects are read by name, and printed lines such as
 * Vibrate show what the game did.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BoardTests : GameTest
{
    static GameManager Game => Get<GameManager>("GameManager");

    /// <summary>
    /// The face is the first child's sprite, while the tile object itself is named by its pips,
    /// such as 2-5.
    /// </summary>
    static Sprite Face(Transform tile) => tile.GetChild(0).GetComponent<Image>().sprite;

    /// <summary>
    /// Places the copy at 75 times the new child count, so with seven tiles the eighth lands at 600
    /// and the ninth at 675, one tile width apart.
    /// </summary>
    static void AddTile(Transform rack)
    {
        GameObject tile = Object.Instantiate(rack.GetChild(0).gameObject, Vector3.zero, Quaternion.identity);
        tile.transform.parent = rack;
        tile.transform.anchoredPosition = new Vector2(75 * rack.childCount, 0);
    }

    [Fact]
    public void ThemeSetsEveryThemedPartTogether()
    {
        // Checks twelve matches, each against whatever theme it shows, which is read from the
        // background's sprite.
        for (int run = 0; run < 12; run++)
        {
            Play();
            ThemesManager themes = Get<ThemesManager>("Themes");
            Image[] images = { themes.background, themes.mainPlayer, themes.topPlayer, themes.boneYard, themes.mainPSeperator, themes.topPSep };
            Sprite[][] sprites = { themes.backgrounds, themes.mainPlayerSprites, themes.topPlayerSprites, themes.boneYardSprites, themes.mainPSeperatorSprites, themes.topPSepSprites };
            // r is -1 when the background is none of the theme sprites, and each image must then
            // keep a sprite named after its own object.
            int r = Array.IndexOf(themes.backgrounds, themes.background.sprite);
            for (int i = 0; i < images.Length; i++)
            {
                Assert.Equal(r < 0 ? images[i].gameObject.name : sprites[i][r].name, images[i].sprite.name);
            }
            // The first extension object is on only for theme 0, and the second only for theme 1.
            Assert.Equal(new[] { r == 0, r == 1 }, themes.bgExtend.Select(b => b.activeSelf));
            Transform player = Get<Transform>("PlayerRack");
            // With theme 2, tile 3-5 expects a face named theme 2 tile 3-5, and with no theme just
            // tile 3-5; opponent tiles show the matching back.
            Assert.Equal((r < 0 ? "tile " : "theme " + r + " tile ") + player.GetChild(0).gameObject.name, Face(player.GetChild(0)).name);
            Assert.Equal(r < 0 ? "back" : "theme " + r + " back", Face(Get<Transform>("OpponentRack").GetChild(0)).name);
        }
    }

    [Fact]
    public void NewGameDealsSevenDistinctTilesToEachRack()
    {
        Play();
        Transform player = Get<Transform>("PlayerRack");
        Transform opponent = Get<Transform>("OpponentRack");
        // Fourteen tiles are taken, so the distinct-name count catches a tile dealt twice, whether
        // in one rack or across both.
        Transform[] tiles = Enumerable.Range(0, 7).SelectMany(i => new[] { player.GetChild(i), opponent.GetChild(i) }).ToArray();
        Assert.Equal(7, player.childCount);
        Assert.Equal(7, opponent.childCount);
        Assert.Equal(14, tiles.Select(t => t.gameObject.name).Distinct().Count());
        foreach (Transform tile in tiles)
        {
            // Pips read low then high, so 2-5 passes while 5-2 or 3-7 fails: the first may not
            // exceed the second, nor the second exceed 6.
            int[] values = tile.gameObject.name.Split('-').Select(int.Parse).ToArray();
            Assert.InRange(values[0], 0, values[1]);
            Assert.InRange(values[1], 0, 6);
            // The player sees the face sprite named for that tile, and every opponent tile shows
            // the one White sprite.
            Sprite expected = tile.parent == player ? Get<ModeController>("ModeController").DominosSprites3.Single(s => s.name.EndsWith(" " + tile.gameObject.name)) : Get<PlayGameController>("PlayGameController").White;
            Assert.Same(expected, Face(tile));
        }
        Assert.Equal("1", Get<Text>("CurrentRound").text);
        Assert.Equal("3", Get<Text>("RoundsTotal").text);
    }

    [Fact]
    public void ClockWarnsAtTwoAndOneMinutesAndEndsTheMatchAtZero()
    {
        Play();
        PlayerPrefs.SetString("Haptics", "ON");
        // The clock starts from 03:00, so 60.5 seconds leaves about 119.5, and the 02:00 warning
        // is mid-pop.
        Do("wait 60.5");
        Assert.True(Shown("TimeWarning"));
        Assert.Equal("02:00", Get<Text>("TimeWarning").text);
        Assert.InRange(Get<Transform>("TimeWarning").localScale.x, 0.2, 0.9);
        // At 62 seconds the warning is hidden at full scale and the timer is yellow, with one
        // vibration printed because haptics were switched on after Play.
        Do("wait 1.5");
        Assert.False(Shown("TimeWarning"));
        Assert.Equal(1, Get<Transform>("TimeWarning").localScale.x);
        Assert.Equal(Color.yellow.g, Get<Text>("Timer").color.g, 3);
        Assert.Equal(1, Printed("Vibrate"));
        // Past the one-minute mark the timer has lost all green and vibrates a second time.
        Do("wait 60");
        Assert.Equal(0, Get<Text>("Timer").color.g, 3);
        Assert.Equal(2, Printed("Vibrate"));
        // At 182 seconds time is out: the scene named 7 loads while Gameboard stays, win stays 0,
        // there is no time bonus, and reaching zero adds no vibration.
        Do("wait 60");
        Assert.Equal("00:00", Get<Text>("Timer").text);
        Assert.True(Loaded("7"));
        Assert.True(Loaded("Gameboard"));
        Assert.Equal(0, Game.win);
        Assert.Equal(0, (float)Game.timeBonus);
        Assert.Equal(2, Printed("Vibrate"));
    }

    [Fact]
    public void ScorePopsAPlusThatFliesToThatSide()
    {
        Play();
        // Side 1 is the opponent and side 0 the player. The opponent's 3 points give no fiveBonus
        // and leave no popup after 1.1 seconds, while the player's 7 give a fiveBonus of 5 and a
        // +7 under Board.
        Game.CalculateScore(1, 3);
        Assert.Equal("Score: 3", Get<Text>("OtherScore").text);
        Assert.Equal("3 Points", Get<Text>("HisRoundScore").text);
        Assert.Equal(0, (int)Game.fiveBonus);
        Do("wait 1.1");
        Assert.Null(Program.Find("PlusScore(Clone)"));
        Game.CalculateScore(0, 7);
        Assert.Equal(7, (int)Game.playerScore);
        Assert.Equal("7", Get<Text>("PlayerScore").text);
        Assert.Equal("7 Points", Get<Text>("MyRoundScore").text);
        Assert.Equal(5, (int)Game.fiveBonus);
        Text plus = Get<Text>("PlusScore(Clone)");
        Assert.Equal("+7", plus.text);
        Assert.Same(Program.Find("Board").transform, plus.transform.parent);
        Do("wait 0.5");
        Assert.InRange(plus.transform.anchoredPosition.y, -371, -1);
        Do("wait 0.6");
        Assert.Null(Program.Find("PlusScore(Clone)"));
        // A bonus adds 4 to the score, 7 + 4 = 11, and sets deltaBonus, with no popup.
        Game.CalculateBonus(0, 4);
        Assert.Equal(11, (int)Game.playerScore);
        Assert.Equal(4, (int)Game.deltaBonus);
        Assert.Null(Program.Find("PlusScore(Clone)"));
    }

    [Fact]
    public void ReachingTheGoalEndsTheMatch()
    {
        // With a goal of 10, one 12-point score ends the match.
        Play("Time=3", "gameGoal=10", "Rounds=3");
        Do("wait 30");
        Game.CalculateScore(0, 12);
        Do("wait 0.02");
        // A player win pays 100 for the goal and six times gameTime as a time bonus, and lastTime
        // keeps that bonus rounded.
        Assert.Equal(1, Game.win);
        Assert.Equal(100, (int)Game.goal_CompleteBonus);
        Assert.Equal(Game.gameTime * 6, Game.timeBonus, 1);
        Assert.Equal((int)Math.Round(Game.timeBonus), (int)Game.lastTime);
        Assert.True(Loaded("7"));

        // An opponent win still loads scene 7, but with win 0 and no bonuses.
        Play("Time=3", "gameGoal=10", "Rounds=3");
        Game.CalculateScore(1, 12);
        Do("wait 0.02");
        Assert.True(Loaded("7"));
        Assert.Equal(0, Game.win);
        Assert.Equal(0, (float)Game.timeBonus);
        Assert.Equal(0, (int)Game.goal_CompleteBonus);
        Assert.Equal(0, (int)Game.lastTime);
    }

    [Fact]
    public void OnlyOneEndingFiresPerMatch()
    {
        // After the player's win, neither the opponent reaching the goal nor the one-minute clock
        // running out may load scene 7 again or change the result.
        Play("Time=1", "gameGoal=10", "Rounds=3");
        Game.CalculateScore(0, 12);
        Do("wait 0.01");
        float bonus = Game.timeBonus;
        Game.CalculateScore(1, 12);
        Do("wait 61");
        Assert.Equal(1, Engine.Scenes.Count(s => s.buildIndex == 7));
        Assert.Equal(1, Game.win);
        Assert.Equal(bonus, (float)Game.timeBonus);
        Assert.Equal(100, (int)Game.goal_CompleteBonus);
    }

    [Fact]
    public void ResultReportsTheFinalScoreToSkillz()
    {
        Play();
        // The 120 given with the click reaches Skillz as the final score, and the match ends.
        Do("click GameManager ResultPressed 120");
        Assert.Contains("Skillz: final score 120", Output);
        Assert.False(SkillzCrossPlatform.IsMatchInProgress());
    }

    [Fact]
    public void ScoresOutsideAMatchAreDropped()
    {
        Play();
        // Once the match is aborted, no score from either side is reported.
        SkillzCrossPlatform.AbortMatch();
        Game.ReportScore(0, 80);
        Game.ReportScore(1, 90);
        Assert.DoesNotContain("final score", Output);
    }

    [Fact]
    public void AnEmptyRackEndsTheRoundOnceAndPlayAgainDealsTheNext()
    {
        Play();
        Transform player = Get<Transform>("PlayerRack");
        Transform opponent = Get<Transform>("OpponentRack");
        // The player's pips are summed, so tiles 0-1 and 2-6 alone would give 9.
        int pips = Enumerable.Range(0, 7).Sum(i => player.GetChild(i).gameObject.name.Split('-').Sum(int.Parse));
        while (opponent.childCount > 0)
        {
            Object.Destroy(opponent.GetChild(0).gameObject);
        }
        // Emptying the opponent's rack credits the opponent with those pips while a PointTile
        // flies up. After the flight the continue panel shows, and the pips have not been counted
        // twice.
        Do("wait 0.5");
        Assert.Equal(pips, (int)Game.otherScore);
        Assert.True(Shown("PointTile"));
        Assert.InRange(Get<RectTransform>("PointTile").anchoredPosition.y, 1, 299);
        Do("wait 0.6");
        Assert.False(Shown("PointTile"));
        Assert.True(Shown("ContinuePanel"));
        Assert.Equal(pips, (int)Game.otherScore);
        // Play again prints its two lines last, deals the opponent seven tiles and starts round 2.
        Do("click GameManager OnPlayAgain");
        Assert.EndsWith("New rounds" + Environment.NewLine + "Play click" + Environment.NewLine, Output);
        Assert.Equal(7, opponent.childCount);
        Assert.Equal("2", Get<Text>("CurrentRound").text);
        Assert.False(Shown("ContinuePanel"));
    }

    [Fact]
    public void KeyFTurnsTheOpponentsTiles()
    {
        Play();
        // A frame after F, each opponent face is turned 90 degrees and its tile scaled to 0.6,
        // while player tiles keep scale 1.
        Do("key F", "wait 0.01");
        Transform opponent = Get<Transform>("OpponentRack");
        for (int i = 0; i < opponent.childCount; i++)
        {
            Assert.Equal(90, opponent.GetChild(i).GetChild(0).eulerAngles.z);
            Assert.Equal(0.6, opponent.GetChild(i).localScale.x, 3);
        }
        Assert.Equal(1, Get<Transform>("PlayerRack").GetChild(0).localScale.x);
    }

    [Fact]
    public void ArrowsScrollAnOverfullPlayerRack()
    {
        Play();
        Transform rack = Get<Transform>("PlayerRack");
        AddTile(rack);
        AddTile(rack);
        Do("wait 0.01");
        Assert.True(Shown("RightArrow"));
        Assert.False(Shown("LeftArrow"));
        // Each arrow press slides the tiles one width, taking the ninth tile from 675 to 600, and
        // that arrow stays disabled for the 0.3-second slide.
        Do("click PlayerRack OnRightArrowPressed");
        Assert.True(Shown("LeftArrow"));
        Assert.False(Get<Button>("RightArrow").interactable);
        Do("wait 0.3");
        Assert.Equal(600, X(rack.GetChild(8)), 3);
        Assert.True(Get<Button>("RightArrow").interactable);
        Do("click PlayerRack OnLeftArrowPressed");
        Assert.False(Get<Button>("LeftArrow").interactable);
        Do("wait 0.3");
        Assert.Equal(675, X(rack.GetChild(8)), 3);
        Assert.True(Get<Button>("LeftArrow").interactable);
        Assert.False(Shown("LeftArrow"));
        Do("click PlayerRack OnRightArrowPressed", "wait 0.3");
        // Dropping back to seven tiles while scrolled hides both arrows and resets index to 0.
        Object.Destroy(rack.GetChild(8).gameObject);
        Object.Destroy(rack.GetChild(7).gameObject);
        Do("wait 0.01");
        Assert.False(Shown("RightArrow"));
        Assert.False(Shown("LeftArrow"));
        Assert.Equal(0, Get<PlayersBonesManager>("PlayerRack").index);
    }

    [Fact]
    public void OpponentRackCountsItsTilesOverSeven()
    {
        Play();
        Transform rack = Get<Transform>("OpponentRack");
        // The count shows only above seven tiles, here with 8.
        AddTile(rack);
        Do("wait 0.01");
        Assert.True(Shown("BonesCount"));
        Assert.Equal("8", Get<Text>("BonesCountText").text);
        Object.Destroy(rack.GetChild(7).gameObject);
        Do("wait 0.01");
        Assert.False(Shown("BonesCount"));
    }

    [Fact]
    public void BoardMuteSwitchesTheMusicWithItsOwnIcon()
    {
        Play();
        // With fresh prefs the music starts off. Each press flips Music and the source's mute, and
        // the first press also saves Sound as 1.
        Assert.True(Shown("MusicOffIcon"));
        Do("click UI MusicButtonPressed", "wait 0.01");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(Shown("MusicOffIcon"));
        Assert.False(Get<AudioSource>("music").mute);
        Do("click UI MusicButtonPressed", "wait 0.01");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.True(Shown("MusicOffIcon"));
        Assert.True(Get<AudioSource>("music").mute);
    }

    [Fact]
    public void ExtraTilesPanelSlidesInAndOut()
    {
        // The panel slides in to x 0 and back out to 116, each time within 0.6 seconds.
        Play();
        Do("click UI OpenExtra", "wait 0.6");
        Assert.Equal(0, X(Get<Transform>("ExtraBones")), 3);
        Do("click UI CloseExtra", "wait 0.6");
        Assert.Equal(116, X(Get<Transform>("ExtraBones")), 3);
    }
}
