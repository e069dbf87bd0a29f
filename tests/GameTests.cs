/*
 * Plays whole sessions through Game, sending click, rclick, hover, type and volume commands, and
 * checks the rendered screen text and the files written under Setting and お気に入り. The copied data
 * holds three questions, and the scores, ranks and counters asserted below follow from answering
 * them.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// This is the question as stored in the list and favourite files. The screen prints the
    /// parenthesised words, blanks the rest, and offers the bracketed word as an extra choice.
    /// </summary>
    const string Q1 = "She (is a) teacher [are].";

    [Fact]
    public void Start_shows_title_continue_only_with_a_save_and_the_saved_volume()
    {
        // tips.txt holds hint 1 shown, hint 2 shown and volume, as the hint test's write shows;
        // without current.txt there is no continue button.
        var g = new Game(d => File.WriteAllText(d + "/Setting/tips.txt", "True\nTrue\n0.25\n"));
        Assert.Contains("Text: \"最初から\"", g.screen);
        Assert.DoesNotContain("つづきから", g.screen);
        Assert.Contains("Slider: value 0.25", g.screen);

        // A progress file alone brings continue back.
        g = new Game(d => File.WriteAllText(d + "/Setting/current.txt", "1\n3\n3\n1\n0\n0\n-1\n"));
        Assert.Contains("Text: \"つづきから\"", g.screen);
    }

    [Fact]
    public void New_game_shows_the_first_question()
    {
        var s = new Game().Do("click 最初から");
        Assert.Contains("nihongo: \"彼女は先生です。\"", s);
        Assert.Contains("player: \"___ is a ___ . \"", s);
        foreach (var w in new[] { "She", "teacher", "are" }) Assert.Contains("Text: \"" + w + "\"", s);
        Assert.Contains("hint1: \"・主語がSheなのでbe動詞はisです\"", s);
        Assert.Contains("hint2: \"・主語は三人称単数です\\n\"", s);
        Assert.Contains("mondai_sousu: \"問題数 1 / 3\"", s);
    }

    [Fact]
    public void Answers_are_judged_and_a_right_click_takes_the_last_word_back()
    {
        var g = new Game();
        var s = g.Do("click 最初から", "click She", "click teacher");
        Assert.Contains("hukidasi: \"正解\"", s);
        Assert.Contains("sprite michiko_right", s);
        Assert.Contains("seikaisu: \"正解数 1 / 1\"", s);
        Assert.Matches("sounds: kettei 1, seikai 1, gu[12] 1", s);

        // A bare click moves on, and rclick returns the last picked word to the choices and its
        // blank to the sentence.
        s = g.Do("click", "click you", "rclick");
        Assert.Contains("player: \"What time ___ ___ ___ ? \"", s);
        Assert.Contains("Text: \"you\"", s);

        // A wrong order gives 不正解 and puts the right sentence in kotae; the score stays 1 but its
        // second number rises to 2.
        s = g.Do("click you", "click do", "click get up");
        Assert.Contains("hukidasi: \"不正解\"", s);
        Assert.Contains("kotae: \"What time do you get up ? \"", s);
        Assert.Contains("sprite michiko_wrong", s);
        Assert.Contains("seikaisu: \"正解数 1 / 2\"", s);
    }

    [Fact]
    public void A_click_on_empty_space_goes_on_and_the_end_shows_the_result()
    {
        var g = new Game();
        var s = g.Do("click 最初から", "click She", "click teacher", "click");
        Assert.Contains("nihongo: \"あなたは何時に起きますか。\"", s);
        Assert.Contains("mondai_sousu: \"問題数 2 / 3\"", s);

        // Two of three are right: 2 / 3 is 66.7, shown as 66%, rank C.
        s = g.Do("click you", "click do", "click get up", "click", "click Yes", "click let's", "click play", "click soccer", "click");
        Assert.Contains("正解率 66%", s);
        Assert.Contains("ランク　C", s);
        Assert.Contains("あなたの英語力は初心者レベルです。", s);
    }

    [Fact]
    public void Save_writes_the_game_and_continue_resumes_it()
    {
        var g = new Game();
        var s = g.Do("click 最初から", "click She", "click teacher", "click", "click セーブ");
        Assert.Contains("info: \"進行状況を保存しました。\"", s);
        // The game is saved after moving to question 2, and list.txt keeps the questions in play
        // order, Q1 first.
        Assert.Equal("1\n3\n3\n1\n1\n0\n-1\n", g.Read("Setting/current.txt"));
        Assert.StartsWith(Q1 + "\n", g.Read("Setting/list.txt"));

        // After a return to the title, continue restores question 2 and the score.
        s = g.Do("click", "click タイトルへ", "click つづきから");
        Assert.Contains("nihongo: \"あなたは何時に起きますか。\"", s);
        Assert.Contains("mondai_sousu: \"問題数 2 / 3\"", s);
        Assert.Contains("seikaisu: \"正解数 1 / 2\"", s);
    }

    [Fact]
    public void Back_to_title_resets_the_counters()
    {
        var g = new Game();
        var s = g.Do("click 最初から", "click She", "click teacher", "click タイトルへ");
        Assert.Contains("Text: \"最初から\"", s);
        Assert.DoesNotContain("game_oya", s);

        s = g.Do("click 最初から");
        Assert.Contains("mondai_sousu: \"問題数 1 / 3\"", s);
        // Counters start over, and the score's second number already counts the question on
        // screen.
        Assert.Contains("seikaisu: \"正解数 0 / 1\"", s);
    }

    [Fact]
    public void Favourites_are_made_filled_once_deleted_and_left()
    {
        var g = new Game();
        var file = g.dir + "/お気に入り/復習.txt";
        g.Do("click 最初から", "click お気に入り登録", "click 新規作成");
        Assert.Single(Directory.GetFiles(g.dir + "/お気に入り"));

        // Names the list 復習, picks it and registers the current question.
        g.Do("type 復習", "click 新規作成", "click 復習", "click 登録", "click");
        g.Do("click お気に入り登録", "click 登録", "click");
        // Registering the same question again still leaves a single She line, and the file stays
        // at three lines.
        Assert.Equal(Q1, File.ReadAllLines(file).Single(l => l.StartsWith("She")));
        Assert.Equal(3, File.ReadAllLines(file).Length);

        g.Do("click お気に入り登録", "click 復習", "click 削除");
        Assert.False(File.Exists(file));
        var s = g.Do("click 戻る", "click She", "click teacher", "click");
        Assert.Contains("nihongo: \"あなたは何時に起きますか。\"", s);
    }

    [Fact]
    public void Collections_are_listed_chosen_counted_and_played()
    {
        var g = new Game();
        var s = g.Do("click 問題集");
        Assert.Contains("Text: \"基本文\"", s);
        Assert.Contains("Count: \"3 問\"", s);
        Assert.Contains("mondai_sousu: \"問題数 3\"", g.Do("click 全選択"));
        Assert.Contains("mondai_sousu: \"問題数 0\"", g.Do("click 全解除"));

        // A click raises a digit wheel and rclick lowers it, with wrapping: kurai0 goes from 0 to
        // 9 and back to 0.
        s = g.Do("click kurai3", "rclick kurai0");
        Assert.Contains("kurai3: \"3\"", s);
        Assert.Contains("kurai0: \"9\"", s);
        Assert.Contains("kurai0: \"0\"", g.Do("click kurai0"));

        s = g.Do("click 基本文", "click 指定数", "click スタート");
        // The count chosen on the wheels is saved as 0003 on the third line.
        Assert.Equal("0\n1\n0003\n", g.Read("Setting/setting.txt"));
        Assert.Contains("nihongo: \"これはペンです。\"", s);
        Assert.Contains("player: \"___ ___ ___ ___ . \"", s);
        g.Do("click セーブ");
        var ordered = File.ReadAllLines(g.dir + "/Setting/list.txt");

        // Same count with different first two setting lines: the saved list holds the same
        // questions in another order.
        g = new Game(d => File.WriteAllText(d + "/Setting/setting.txt", "1\n0\n0003\n"));
        g.Do("click 問題集", "click 全選択", "click スタート", "click セーブ");
        var shuffled = File.ReadAllLines(g.dir + "/Setting/list.txt");
        Assert.NotEqual(ordered, shuffled);
        Assert.Equal(ordered.OrderBy(l => l), shuffled.OrderBy(l => l));
    }

    [Fact]
    public void A_hint_toggle_hides_its_hint_and_a_click_saves_the_hints_and_volume()
    {
        var g = new Game();
        // Turning hint 1 off removes its text while hint 2 stays.
        var s = g.Do("click 最初から", "volume 0.4", "click ヒント1");
        Assert.DoesNotContain("・主語がSheなので", s);
        Assert.Contains("・主語は三人称単数です", s);

        g.Do("click");
        Assert.Equal("False\nTrue\n0.4\n", g.Read("Setting/tips.txt"));
    }

    [Fact]
    public void Music_plays_the_intro_then_loops_at_the_slider_volume_until_the_title()
    {
        var g = new Game();
        Assert.Contains("intro 0.5", g.Do("click 最初から"));
        // Over five volume commands, bgm at 0.3 shows up twice after the intro at 0.5.
        var sounds = string.Concat(Enumerable.Range(0, 5).Select(_ => g.Do("volume 0.3")));
        Assert.Equal(2, Regex.Matches(sounds, "bgm 0.3").Count);

        g.Do("click タイトルへ");
        Assert.False(GameObject.Find("Bgm").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void A_button_turns_white_under_the_mouse()
    {
        var g = new Game();
        Assert.Contains("Sys1: image #FFFFFF", g.Do("hover 最初から"));
        var s = g.Do("hover 問題集");
        // Leaving a button restores its colour while the newly hovered one turns white.
        Assert.Contains("Sys1: image #E9DBC1", s);
        Assert.Contains("Sys11: image #FFFFFF", s);
    }
}
