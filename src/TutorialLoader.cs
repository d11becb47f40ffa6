/*
 * Loads the tutorial scene additively and prepares the player for it, either in Awake when the
 * saved tutorial flag reads 0 or on demand. The coroutine holds the GameManager waiting on its own
 * handle for the whole load. It then resets the tutorial, switches the player's death handling to
 * the checkpoint check and moves the player to the first checkpoint before releasing the handle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialLoader : MonoBehaviour
{
    [SerializeField] private string _sceneName = "BasicTutorialToMove";
    ResetTutorial _tutorialObject;
    void Awake()
    {
        int val = 0;
        // If the flag cannot be read, nothing is loaded; any value other than 0 counts as done.
        if (SaveManager.IsTutorialDone.tryGetValue(out val) && val == 0)
            { //Not done check
            StartCoroutine(LoadTutorialAsync());
        }
    }

    public void ForceDoLoadTutorial()
    {
        StartCoroutine(LoadTutorialAsync());
    }

    private IEnumerator LoadTutorialAsync()
    {
        // A fresh object makes this wait unique, so UnWaitFor releases only this load.
        var handle = new object();
        GameManager.Instance.WaitFor(handle);


        // Skipping an already loaded scene keeps a forced second call from adding a duplicate
        // copy.
        if (!SceneManager.GetSceneByName(_sceneName).isLoaded)
        {
            var asyncLoad = SceneManager.LoadSceneAsync(_sceneName, LoadSceneMode.Additive);

            while (!asyncLoad.isDone)
            {
                yield return null;

            }

        }

        if (!_tutorialObject)
        {
            _tutorialObject = FindObjectOfType<ResetTutorial>();
        }
        _tutorialObject.gameObject.SetActive(true);
        _tutorialObject.DoReset();
        PlayerCheckpointCheck checkpointCheck = FindObjectOfType<PlayerCheckpointCheck>();
        GameManager.Instance.thePlayer.GetComponent<PlayerController>().ChangeDeathImplementations(checkpointCheck);
        var checkpoints = FindObjectsOfType<CheckPointInfo>();
        // Ascending order picks the lowest priority: checkpoints with priorities 3, 1 and 2 give
        // the one with 1. With no checkpoints the player stays put and no checkpoint is set.
        var firstCheckpoint = checkpoints.OrderBy(cpi => cpi.CheckPointPriority).FirstOrDefault();
        if (firstCheckpoint)
        {
            GameManager.Instance.thePlayer.transform.position = firstCheckpoint.transform.position;
            checkpointCheck.SetCheckpoint(firstCheckpoint.transform);
        }

        GameManager.Instance.UnWaitFor(handle);
    }


}
