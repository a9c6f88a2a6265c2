/*
 * Waits 2.5 seconds, then 0.4 more, before loading the scene named "Gameplay 1" asynchronously
 * with activation held back; Update mirrors the load progress on the slider each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{

    AsyncOperation sceneLoadingOperation;
    public Slider missionLoadingProgressBar;

    void Start()
    {
        StartCoroutine(startLoading());
    }

    void startLoadingAsync()
    {
        StartCoroutine(LoadLevelAsync());
    }
     IEnumerator startLoading()
    {
        yield return new WaitForSeconds(2.5f);
        startLoadingAsync();
    }
    void Update()
    {
        // There is nothing to show until LoadLevelAsync has started the operation.
        if ( sceneLoadingOperation == null)
        {
            return;
        }

        // While activation is disallowed, Unity holds progress at 0.9, so reaching that value
        // means loading has finished; the bar is then snapped to 1 and the scene is allowed to
        // activate.
        if (sceneLoadingOperation.progress >= 0.9f)
        {
            missionLoadingProgressBar.value = 1;
            sceneLoadingOperation.allowSceneActivation = true;
        }
        else
        {

            missionLoadingProgressBar.value = sceneLoadingOperation.progress;
        }

    }

    IEnumerator LoadLevelAsync()
    {
        yield return new WaitForSeconds(0.4f);
        sceneLoadingOperation = Application.LoadLevelAsync("Gameplay 1");
        sceneLoadingOperation.allowSceneActivation = false;
        while (!sceneLoadingOperation.isDone || sceneLoadingOperation.progress < 0.9f)
        {
            yield return null;
        }
    }
    
}
