/*
 * Singleton loading overlay that starts hidden. Show displays it over a dark or faint background,
 * and the overlay hides itself once the game scene finishes loading, unless Hide is called first.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WelrinorLoading : WelrinorSingletonSafe<WelrinorLoading>
{
    public GameObject content;
    public Image bground;
    public GameObject rotatingAnimator;

    private void Awake()
    {
        base.Awake();
        content.SetActive(false);
    }

    public void Show(bool showLayover = true)
    {
        content.SetActive(true);
        // Alpha 0.8 gives a dark layover, while 0.1 leaves the scene almost fully visible behind
        // it.
        bground.color = new Color(0, 0, 0, showLayover ? .8f : 0.1f);
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public void Hide()
    {
        content.SetActive(false);
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == Constants.Levels.GAME)
        {
            Hide();
        }
    }
}
