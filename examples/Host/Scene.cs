using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scene as Unity's scene file would: nodes by the names the code looks up, the
/// fields a scene sets, and prefabs kept inactive outside the scene.
/// </summary>
public static class Scene
{
    static UIAtlas atlas;

    public static GameObject Build()
    {
        Engine.Reset();
        var root = new GameObject("Root");
        root.SetActive(false);
        var game = root.AddComponent<GameRoot>();
        atlas = Node(null, "Atlas", typeof(UIAtlas)).GetComponent<UIAtlas>();
        atlas.spriteNames.AddRange(new[] { "International", "Spain", "England", "Germany", "Italy", "United States", "Sweden", "Netherlands" });
        game.SportButtonPrefab = Prefab("SportButton", p => AsButton(p, ""));
        game.LeagueButtonPrefab = Prefab("LeagueButton", LeagueButton);

        var locker = Node(root, "UILocker", typeof(UILockerView));
        Label(Node(locker, "Loader"), "Label", "");
        var message = Node(locker, "Message");
        Label(message, "Text", "");
        Button(message, "Yes", "");
        Button(message, "No", "");

        var filters = Node(root, "Filters", typeof(FiltersView)).GetComponent<FiltersView>();
        filters.SportButtonPrefab = game.SportButtonPrefab;
        filters.Sports = new List<SportModel> { Sport(0, "All Sports"), Sport(1, "Soccer"), Sport(2, "Basketball"), Sport(3, "Tennis") };
        Button(filters.gameObject, "Live", "Live");
        Button(filters.gameObject, "Upcoming", "Upcoming");
        Button(filters.gameObject, "MyBets", "My bets");
        Node(filters.gameObject, "Sports", typeof(UITable));

        var matches = Node(root, "Matches", typeof(MatchesContainerView)).GetComponent<MatchesContainerView>();
        matches.Scroll = Node(matches.gameObject, "Scroll", typeof(UIScrollView)).GetComponent<UIScrollView>();
        Node(matches.Scroll.gameObject, "Table", typeof(UITable)).GetComponent<UITable>().padding = new Vector2(0, 2);
        matches.NoMatchesLabel = Label(matches.gameObject, "NoMatches", "");
        matches.MatchPrefab = Prefab("MatchRow", MatchRow);

        var stream = Node(root, "Stream", typeof(VirtualStreamController), typeof(UniversalMediaPlayer)).GetComponent<VirtualStreamController>();
        stream.UniversalMediaPlayer = stream.GetComponent<UniversalMediaPlayer>();
        stream.UITexture = Node(stream.gameObject, "Texture", typeof(UITexture)).GetComponent<UITexture>();
        stream.MessagePart = Node(stream.gameObject, "Message");
        stream.MessageLabel = Label(stream.MessagePart, "Label", "");
        stream.BasketballTexture = Sprite(stream.gameObject, "Basketball", "basketball_picture").gameObject;
        stream.SoccerTexture = Sprite(stream.gameObject, "Soccer", "soccer_picture").gameObject;
        stream.TennisTexture = Sprite(stream.gameObject, "Tennis", "tennis_picture").gameObject;
        stream.Loader = Sprite(stream.gameObject, "Loader", "loader").gameObject;
        foreach (var hidden in new[] { stream.MessagePart, stream.BasketballTexture, stream.SoccerTexture, stream.TennisTexture, stream.Loader })
            hidden.SetActive(false);

        var registration = Node(root, "RegistrationScreen", typeof(RegistrationScreenView)).GetComponent<RegistrationScreenView>();
        var screens = Node(registration.gameObject, "Screens");
        var login = Node(screens, "Login");
        Button(login, "Facebook", "Log in with Facebook");
        Button(login, "Guest", "Play as guest");
        Node(login, "Leagues");
        Label(Node(screens, "Friends"), "Label", "Invite your friends");
        Button(registration.gameObject, "Close", "X");
        registration.TeamItemPrefab = Prefab("TeamItem", TeamItem);
        registration.tapjoyItem = Node(root, "Tapjoy", typeof(TapjoyItem)).GetComponent<TapjoyItem>();
        Label(registration.tapjoyItem.gameObject, "Label", "Tapjoy offer");
        registration.tapjoyItem.gameObject.SetActive(false);

        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Runs that many seconds of frames.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.deltaTime)
            Engine.RunFrame();
    }

    /// <summary>
    /// Names joined by '/' from the root; a number picks the child at that index. Null where none is.
    /// </summary>
    public static Transform Find(GameObject root, string path)
    {
        var node = root.transform;
        foreach (var part in path.Split('/'))
        {
            int index;
            node = !int.TryParse(part, out index) ? node.FindChild(part) : index < node.childCount ? node.GetChild(index) : null;
            if (node == null)
                return null;
        }
        return node;
    }

    static void MatchRow(GameObject row)
    {
        row.AddComponent<MatchView>();
        AsButton(row, null);
        row.AddComponent<UIWidget>().height = 120;

        var team = Node(row, "BetInTeam");
        foreach (var side in new[] { "Home", "Away" })
        {
            var button = Button(team, side, null);
            Flag(button, "Flag");
            Label(button, "Name", "");
            Label(button, "Odd", "");
            Node(button, "Active");
            Label(button, side + "Name", "");
        }
        var draw = Button(team, "Draw", null);
        Label(draw, "Odd", "");
        Sprite(draw, "Name", "draw");
        Node(draw, "Active");
        Label(team, "MarketName", "1X2");
        Label(Button(team, "Confirm", null), "Arrow", ">");
        Node(team, "Line");
        Node(team, "Lines");

        var amount = Node(row, "BetInAmount");
        Button(Node(amount, "ChooseAmount"), "ConfirmButton", "Choose stake");
        var stake = Node(amount, "Amount");
        var chosen = Node(stake, "Team");
        Flag(chosen, "Flag");
        Label(chosen, "Odd", "");
        Label(chosen, "Name", "");
        var slider = Node(stake, "AmountSlider");
        Label(slider, "Amount", "0");
        Node(slider, "Slider", typeof(UISlider));
        Button(stake, "Confirm", "Place bet");
        Label(stake, "ChooseLabel", "Choose your stake");
        Label(stake, "DrawText", "");

        var betOut = Node(row, "BetOut");
        foreach (var layout in new[] { "Default", "Selected" })
        {
            var panel = Node(betOut, layout);
            Flag(panel, "Flag");
            Label(panel, "TeamName", "");
            var odds = Node(panel, "Odds");
            Label(odds, "CurrOdd", "");
            Label(odds, "OrigOdd", "");
            var info = Node(panel, "BetInfo");
            Label(info, "StakeValue", "");
            Label(info, "ToWinValue", "");
            Button(panel, "BetIn", "Bet");
        }
    }

    static void LeagueButton(GameObject button)
    {
        button.AddComponent<LeagueButtonView>();
        AsButton(button, "");
        button.AddComponent<UIWidget>().height = 60;
        Label(button, "Arrow", ">");
        Sprite(button, "Icon", "");
        Node(button, "Grid", typeof(UITable)).GetComponent<UITable>().padding = new Vector2(0, 5);
    }

    static void TeamItem(GameObject item)
    {
        item.AddComponent<UIToggle>();
        item.AddComponent<UIWidget>().height = 40;
        Label(item, "Label", "");
    }

    static GameObject Prefab(string name, Action<GameObject> build)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        build(prefab);
        return prefab;
    }

    static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        var node = new GameObject(name);
        if (parent != null)
            node.transform.parent = parent.transform;
        foreach (var type in components)
            node.AddComponent(type);
        return node;
    }

    static UILabel Label(GameObject parent, string name, string text)
    {
        var label = Node(parent, name, typeof(UILabel)).GetComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISprite Sprite(GameObject parent, string name, string spriteName)
    {
        var sprite = Node(parent, name, typeof(UISprite)).GetComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static void Flag(GameObject parent, string name)
    {
        Sprite(parent, name, "International").atlas = atlas;
    }

    static GameObject Button(GameObject parent, string name, string text)
    {
        return AsButton(Node(parent, name), text);
    }

    static GameObject AsButton(GameObject node, string text)
    {
        node.AddComponent<BoxCollider>();
        node.AddComponent<UIButton>();
        if (text != null)
            Label(node, "Label", text);
        return node;
    }

    static SportModel Sport(int id, string name)
    {
        return new SportModel { SportId = id, SportName = name };
    }
}
