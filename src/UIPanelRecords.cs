/*
 * High-score table. Each Show rebuilds a list of ten fixed localized entries plus the saved score
 * of every named profile. It sorts the list highest first and writes the top ten into the name and
 * score labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelRecords : UIPanel
{
    public Text[] texts;
    public Text[] uiNames;
    public Text[] uiNums;

    /// <summary>
    /// The list is reused between Shows, and CreateDeffaultPlayers clears it first so entries do
    /// not pile up.
    /// </summary>
    private List<PlayerScores> players = new List<PlayerScores>();

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("HIGH-SCORES");
        texts[1].text = Localization.GetText("OK");
        Show();
    }

    protected override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Hide();
        }
    }

    private void CreateDeffaultPlayers()
    {
        players.Clear();
        // These ten built-in entries guarantee at least ten rows, so ShowPlayers can always read
        // indexes 0 to 9.
        players.Add(new PlayerScores(Localization.GetText("NAME1"), 33000));
        players.Add(new PlayerScores(Localization.GetText("NAME2"), 30000));
        players.Add(new PlayerScores(Localization.GetText("NAME3"), 26000));
        players.Add(new PlayerScores(Localization.GetText("NAME4"), 22000));
        players.Add(new PlayerScores(Localization.GetText("NAME5"), 18000));
        players.Add(new PlayerScores(Localization.GetText("NAME6"), 14000));
        players.Add(new PlayerScores(Localization.GetText("NAME7"), 10000));
        players.Add(new PlayerScores(Localization.GetText("NAME8"), 6000));
        players.Add(new PlayerScores(Localization.GetText("NAME9"), 2000));
        players.Add(new PlayerScores(Localization.GetText("NAME10"), 1000));

        string[] names = Profile.GetNames();

        for (int i = 0; i < names.Length; i++)
        {
            if (names[i] != string.Empty)
            {
                players.Add(new PlayerScores(names[i], Profile.GetInt(Profile.Keys.PlayerScores, i)));
            }
        }

        // CompareTo orders by ascending score, so Sort followed by Reverse gives descending order.
        // For example, a profile scoring 27000 lands between 30000 and 26000, in third place.
        players.Sort();
        players.Reverse();
    }

    private void ShowPlayers()
    {
        // Exactly ten rows are filled. uiNames and uiNums need at least ten elements, and
        // lower-ranked entries are dropped.
        for (var i = 0; i < 10; i++)
        {
            uiNames[i].text = players[i].name;
            uiNums[i].text = players[i].score.ToString();
        }
    }

    protected override void Hide()
    {
        ControllerInput.Clear();
        base.Hide();
    }

    public override void Show()
    {
        CreateDeffaultPlayers();
        ShowPlayers();
        base.Show();
    }

    public void ClickOnAPPLY()
    {
        Hide();
    }

    private struct PlayerScores : System.IComparable
    {
        public string name;
        public int score;

        public PlayerScores(string n, int s)
        {
            name = n;
            score = s;
        }

        /// <summary>
        /// Only scores are compared, so entries with equal scores have no defined order after the
        /// sort.
        /// </summary>
        public int CompareTo(object obj)
        {
            PlayerScores sObj = (PlayerScores)obj;

            if (score > sObj.score)
                return 1;
            if (score < sObj.score)
                return -1;

            return 0;
        }
    }
}
