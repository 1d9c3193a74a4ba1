/*
 * Base for scene tests. It builds the scene for each test and drives it like a player: send
 * OnClick to the object at a slash path, then run the scene once. Get resolves bound objects
 * through the GameRoot's injection binder. The test project runs tests one at a time because
 * scenes and settings are shared through static members such as Scene and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host's scene and drives it as the host does.
/// </summary>
public abstract class SceneTest
{
    protected const string Table = "Matches/Scroll/Table";
    protected const string Guest = "RegistrationScreen/Screens/Login/Guest";
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own freshly built scene.
    /// </summary>
    protected readonly GameObject root = Scene.Build();

    protected SceneTest()
    {
        // The scene runs once before any test step, so startup work is done before the first
        // assertion.
        Scene.Run(1);
    }

    protected T Get<T>()
    {
        return root.GetComponent<GameRoot>().context.injectionBinder.GetInstance<T>();
    }

    protected Transform Find(string path)
    {
        return Scene.Find(root, path);
    }

    protected void Click(string path)
    {
        Find(path).gameObject.SendMessage("OnClick");
        Scene.Run(1);
    }

    protected void Slide(string path, float value)
    {
        // Only the slider value is set here, with no scene run, so the stake text can be read
        // right away.
        Find(path).GetComponent<UISlider>().value = value;
    }

    protected string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    protected bool Visible(string path)
    {
        return Find(path).gameObject.activeInHierarchy;
    }

    protected void LogInAsGuest()
    {
        Click(Guest);
        Click("UILocker/Message/Yes");
    }
}
