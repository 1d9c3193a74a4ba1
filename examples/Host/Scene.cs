/*
 * Builds the object tree that the game's views look up by name, under one root that stays inactive
 * until every field is set. It also runs frames and resolves text paths for the host. Build adds
 * each view with the child nodes and components its code finds. Small helpers create named nodes,
 * labels, sprites and buttons. Prefabs are built by callbacks on inactive objects with no parent,
 * and Flag reads the static atlas that Build sets before any prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scene as Unity's scene file would: nodes by the names the code looks up, the
/// fields a scene sets, and prefabs kept inactive outside the scene.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Must be set before MatchRow runs, because Flag gives each flag sprite this atlas.
    /// </summary>
    static UIAtlas atlas;

    public static GameObject Build()
    {
        Engine.Reset();
        var root = new GameObject("Root");
        // Unity holds back Awake on an inactive object's components until it is activated. So
        // GameRoot, whose Awake makes the context that reads the prefab fields, starts only at the
        // end of Build.
        root.SetActive(false);
        var game = root.AddComponent<GameRoot>();
        // A null parent keeps the atlas outside the root; its sprite names are the names that flag
        // sprites can look up.
        atlas = Add<UIAtlas>(null, "Atlas");
        atlas.spriteNames.AddRange(new[] { "International", "Spain", "England", "Germany", "Italy", "United States", "Sweden", "Netherlands" });
        game.SportButtonPrefab = Prefab("SportButton", p => AsButton(p, ""));
        game.LeagueButtonPrefab = Prefab("LeagueButton", LeagueButton);

        var locker = Add<UILockerView>(root, "UILocker").gameObject;
        Labels(Node(locker, "Loader"), "Label");
        var message = Node(locker, "Message");
        Labels(message, "Text");
        Button(message, "Yes", "");
        Button(message, "No", "");

        var filters = Add<FiltersView>(root, "Filters");
        // The view and the sport pool copy the same prefab object.
        filters.SportButtonPrefab = game.SportButtonPrefab;
        filters.Sports = new List<SportModel> { Sport(0, "All Sports"), Sport(1, "Soccer"), Sport(2, "Basketball"), Sport(3, "Tennis") };
        // Button names must equal MainFiltersEnum names, because FiltersView.Init finds each
        // button by the enum's ToString.
        foreach (var filter in new[] { "Live", "Upcoming", "MyBets" })
            Button(filters.gameObject, filter, filter);
        Add<UITable>(filters.gameObject, "Sports");

        var matches = Add<MatchesContainerView>(root, "Matches");
        matches.Scroll = Add<UIScrollView>(matches.gameObject, "Scroll");
        Add<UITable>(matches.Scroll.gameObject, "Table").padding = new Vector2(0, 2);
        matches.NoMatchesLabel = Add<UILabel>(matches.gameObject, "NoMatches");
        // Rows carry the children MatchView.Init finds by name: BetInTeam,
        // BetInAmount/Amount/Confirm and BetOut.
        matches.MatchPrefab = Prefab("MatchRow", MatchRow);

        var stream = Add<VirtualStreamController>(root, "Stream");
        stream.UniversalMediaPlayer = stream.gameObject.AddComponent<UniversalMediaPlayer>();
        stream.gameObject.AddComponent<StreamSwitcher>();
        stream.UITexture = Add<UITexture>(stream.gameObject, "Texture");
        stream.MessagePart = Node(stream.gameObject, "Message");
        stream.MessageLabel = Add<UILabel>(stream.MessagePart, "Label");
        stream.BasketballTexture = Sprite(stream.gameObject, "Basketball", "basketball_picture");
        stream.SoccerTexture = Sprite(stream.gameObject, "Soccer", "soccer_picture");
        stream.TennisTexture = Sprite(stream.gameObject, "Tennis", "tennis_picture");
        stream.Loader = Sprite(stream.gameObject, "Loader", "loader");
        // Of the stream's children, only the texture node stays active after Build.
        foreach (var hidden in new[] { stream.MessagePart, stream.BasketballTexture, stream.SoccerTexture, stream.TennisTexture, stream.Loader })
            hidden.SetActive(false);

        var registration = Add<RegistrationScreenView>(root, "RegistrationScreen");
        var screens = Node(registration.gameObject, "Screens");
        var login = Node(screens, "Login");
        Button(login, "Facebook", "Log in with Facebook");
        Button(login, "Guest", "Play as guest");
        Node(login, "Leagues");
        Button(Node(screens, "Friends"), "Invite", "Invite friends");
        Button(registration.gameObject, "Close", "X");
        registration.TeamItemPrefab = Prefab("TeamItem", TeamItem);
        // The item sits under the root rather than under the registration screen, and is switched
        // off once its label is added.
        registration.tapjoyItem = Add<TapjoyItem>(root, "Tapjoy");
        Add<UILabel>(registration.tapjoyItem.gameObject, "Label").text = "Tapjoy offer";
        registration.tapjoyItem.gameObject.SetActive(false);

        // Activating last lets Awake run on the root and all its children with every field already
        // set.
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Runs that many seconds of frames.
    /// </summary>
    public static void Run(float seconds)
    {
        // Each pass adds Engine.deltaTime as it stands after the previous frame, and stops once
        // the sum reaches seconds; zero seconds runs no frames.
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
            // A part that parses as an integer picks a child by index, and an index out of range
            // gives null; any other part picks a child by name, so "Filters/Live/Label" reaches
            // the Live button's label.
            node = !int.TryParse(part, out index) ? node.FindChild(part) : index < node.childCount ? node.GetChild(index) : null;
            if (node == null)
                return null;
        }
        return node;
    }

    static void MatchRow(GameObject row)
    {
        row.AddComponent<MatchView>();
        // The row itself is the clickable button, with no Label child and a widget height of 120.
        AsButton(row, null).AddComponent<UIWidget>().height = 120;

        var team = Node(row, "BetInTeam");
        foreach (var side in new[] { "Home", "Away" })
        {
            var button = Button(team, side, null);
            Flag(button);
            Labels(button, "Name", "Odd");
            Node(button, "Active");
            Labels(button, side + "Name");
        }
        var draw = Button(team, "Draw", null);
        Labels(draw, "Odd");
        // Draw puts a sprite where each side has a Name label.
        Sprite(draw, "Name", "draw");
        Node(draw, "Active");
        Add<UILabel>(team, "MarketName").text = "1X2";
        Add<UILabel>(Button(team, "Confirm", null), "Arrow").text = ">";
        Node(team, "Line");
        Node(team, "Lines");

        var amount = Node(row, "BetInAmount");
        Button(Node(amount, "ChooseAmount"), "ConfirmButton", "Choose stake");
        var stake = Node(amount, "Amount");
        var chosen = Node(stake, "Team");
        Flag(chosen);
        Labels(chosen, "Odd", "Name");
        var slider = Node(stake, "AmountSlider");
        Labels(slider, "Amount");
        Add<UISlider>(slider, "Slider");
        Button(stake, "Confirm", "Place bet");
        Add<UILabel>(stake, "ChooseLabel").text = "Choose your stake";
        Labels(stake, "DrawText");

        var betOut = Node(row, "BetOut");
        // The Default and Selected panels get the same children, each with its own flag.
        foreach (var layout in new[] { "Default", "Selected" })
        {
            var panel = Node(betOut, layout);
            Flag(panel);
            Labels(panel, "TeamName");
            Labels(Node(panel, "Odds"), "CurrOdd", "OrigOdd");
            Labels(Node(panel, "BetInfo"), "StakeValue", "ToWinValue");
            Button(panel, "BetIn", "Bet");
        }
    }

    static void LeagueButton(GameObject button)
    {
        button.AddComponent<LeagueButtonView>();
        AsButton(button, "").AddComponent<UIWidget>().height = 60;
        Add<UILabel>(button, "Arrow").text = ">";
        Sprite(button, "Icon", "");
        Add<UITable>(button, "Grid").padding = new Vector2(0, 5);
    }

    static void TeamItem(GameObject item)
    {
        item.AddComponent<UIToggle>();
        item.AddComponent<UIWidget>().height = 40;
        Labels(item, "Label");
    }

    static GameObject Prefab(string name, Action<GameObject> build)
    {
        var prefab = new GameObject(name);
        // The prefab is made inactive before the callback runs, so the components it adds stay
        // asleep and never run in the scene; copies are made from it.
        prefab.SetActive(false);
        build(prefab);
        return prefab;
    }

    static GameObject Node(GameObject parent, string name)
    {
        var node = new GameObject(name);
        // A null parent leaves the node at the top level, outside the root.
        if (parent != null)
            node.transform.parent = parent.transform;
        return node;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Node(parent, name).AddComponent<T>();
    }

    static void Labels(GameObject parent, params string[] names)
    {
        foreach (var name in names)
            Add<UILabel>(parent, name);
    }

    static GameObject Sprite(GameObject parent, string name, string spriteName)
    {
        var sprite = Add<UISprite>(parent, name);
        sprite.spriteName = spriteName;
        return sprite.gameObject;
    }

    static void Flag(GameObject parent)
    {
        // Flag sprites start on "International", drawn from the shared atlas.
        Sprite(parent, "Flag", "International").GetComponent<UISprite>().atlas = atlas;
    }

    static GameObject Button(GameObject parent, string name, string text)
    {
        return AsButton(Node(parent, name), text);
    }

    static GameObject AsButton(GameObject node, string text)
    {
        node.AddComponent<BoxCollider>();
        node.AddComponent<UIButton>();
        // A null text adds no Label child, while an empty text adds one with no text.
        if (text != null)
            Add<UILabel>(node, "Label").text = text;
        return node;
    }

    static SportModel Sport(int id, string name)
    {
        return new SportModel { SportId = id, SportName = name };
    }
}
