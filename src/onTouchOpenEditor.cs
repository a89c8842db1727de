/*
 * Toggles a builder editing mode each time this object receives a mouse-up (click or tap). The
 * first toggle shows the builder panel named by uiOfBuilder, hides the general builder_ui, sets
 * builderHUD.builderBuilding, asks builderHUD to run disableAllGrid and shows the sibling
 * grids_data object; the next toggle reverses these steps and clears updateMeshBool. Start has to
 * resolve the Canvas children, the gameCtrl-tagged object and the sibling before the first click.
 * isEnabled records which half of the toggle runs next.
 */
using UnityEngine;

public class onTouchOpenEditor : MonoBehaviour {

    GameObject canvas;
    GameObject builderUIToActivate;
    GameObject UIDeactiv;
    public string uiOfBuilder;
    bool isEnabled;
    GameObject gameCtrl;
    GameObject gridsData;

    private void Start()
    {
        canvas = GameObject.Find("Canvas");
        builderUIToActivate = canvas.transform.FindChild("all_builder_UI").FindChild(uiOfBuilder).gameObject;
        UIDeactiv = canvas.transform.FindChild("builder_ui").gameObject;
        gameCtrl = GameObject.FindGameObjectWithTag("gameCtrl");
        gridsData = transform.parent.FindChild("grids_data").gameObject;
    }

    private void OnMouseUp()
    {
        if (!isEnabled)
        {
            builderUIToActivate.SetActive(true);
            UIDeactiv.SetActive(false);
            gameCtrl.GetComponent<builderHUD>().builderBuilding = true;
            gameCtrl.GetComponent<builderHUD>().SendMessage("disableAllGrid");
            gridsData.SetActive(true);
        }
        else
        {
            builderUIToActivate.SetActive(false);
            UIDeactiv.SetActive(true);
            gameCtrl.GetComponent<builderHUD>().builderBuilding = false;
            gameCtrl.GetComponent<builderHUD>().updateMeshBool = false;
            gridsData.SetActive(false);
        }

        isEnabled = !isEnabled;

    }

    void OnDisable()
    {
        // Resetting isEnabled here means the first click after the object is re-enabled always
        // opens the editor.
        isEnabled = false;
        gameCtrl.GetComponent<builderHUD>().updateMeshBool = false;
    }

}
