/*
 * Loads nextSceneName delay seconds after Start through a coroutine; WaitForSeconds uses scaled
 * time, so a zero timeScale holds it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    public string nextSceneName;
    public float delay;

    void Start()
    {
        StartCoroutine(ChangeSceneAfterDelay(delay));
    }

    IEnumerator ChangeSceneAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(nextSceneName);
    }
}
