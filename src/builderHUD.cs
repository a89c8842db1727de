using System.Collections;
using UnityEngine;

/// <summary>
/// Sounds of the game control object and the builder's shared state: the inventory, the current
/// build target and whether a builder is open.
/// </summary>
public class builderHUD : MonoBehaviour {

    public Transform inventory;
    public Transform buildTarget;
    public bool builderBuilding;
    public bool updateMeshBool;
    [Header("Dzwieki")]
    public AudioClip walkClip;
    public AudioClip[] clips;

    public void walkAudioFunc()
    {
        GetComponent<AudioSource>().PlayOneShot(walkClip);
    }

    public IEnumerator audioManager(string sound, float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (AudioClip clip in clips)
        {
            if (clip.name == sound)
            {
                GetComponent<AudioSource>().PlayOneShot(clip);
                break;
            }
        }
    }

    // Every builder keeps its grids in a "grids_data" sibling of its onTouchOpenEditor.
    void disableAllGrid()
    {
        foreach (onTouchOpenEditor editor in FindObjectsOfType<onTouchOpenEditor>())
        {
            editor.transform.parent.FindChild("grids_data").gameObject.SetActive(false);
        }
    }
}
