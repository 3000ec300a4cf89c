/*
 * Keeps a set of objects alive across scene loads and activates them only while the scene matching
 * myLevel is loaded. Everything starts inactive in Awake. Each later scene load switches the
 * objects on when its build index equals the one mapped from myLevel, and off otherwise.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WelrinorSceneActivator : MonoBehaviour
{
    public enum LevelEnum { MENU, MAP, GAME };
    public LevelEnum myLevel;

    public GameObject[] content;

    private void Awake()
    {
        if (content.Length == 0)
        {
            WelrinorLog.Error(gameObject.name + " : Please initialized content ");
        }

        DontDestroyOnLoad(gameObject);

        SceneManager.sceneLoaded -= OnLevelWasLoadedNew;
        SceneManager.sceneLoaded += OnLevelWasLoadedNew;
        Show(false);
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLevelWasLoadedNew;
    }

    private void OnLevelWasLoadedNew(Scene scene, LoadSceneMode mode)
    {
        Show(scene.buildIndex == GetLevelNum(myLevel));
    }

    private void Show(bool val)
    {
        foreach (GameObject cont in content)
        {
            // Null slots are skipped, so unassigned entries don't stop the rest from switching.
            if (cont != null)
            {
                cont.SetActive(val);
            }
        }
    }

    private int GetLevelNum(LevelEnum level)
    {
        if (level == LevelEnum.MENU)
        {
            return Constants.Levels.MENU;
        }
        else if (level == LevelEnum.MAP)
        {
            return Constants.Levels.MAP;
        }
        else if (level == LevelEnum.GAME)
        {
            return Constants.Levels.GAME;
        }

        // Reached only for an enum value outside the three names. Since -1 matches no build index,
        // the content stays hidden.
        return -1;
    }
}
