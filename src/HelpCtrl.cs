/*
 * Fills the help dialog with the description and rules of the current game,
 * Common.shellData[Common.shellId], each time it is shown. Close sets the state back to Shell and
 * hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;

public class HelpCtrl : MonoBehaviour {

    private Button close;
    private Text descriptionTxt;
    private Text ruleTxt;

    /// <summary>
    /// References are cached in Awake, which Unity runs before the first OnEnable that reads them.
    /// </summary>
    void Awake()
    {
        close = transform.FindChild("Close").GetComponent<Button>();
        EventTriggerListener.Get(close.gameObject).onDown = OnButtonDown;
        descriptionTxt = transform.FindChild("Description").GetComponent<Text>();
        ruleTxt = transform.FindChild("Rule").GetComponent<Text>();
    }

    void OnEnable()
    {
        descriptionTxt.text = Common.shellData[Common.shellId].Description.ToString();
        ruleTxt.text = Common.shellData[Common.shellId].Rule.ToString();
    }

    private void OnButtonDown(GameObject go)
    {
        if (go == close.gameObject)
        {
            Common.gameState = Common.GameState.Shell;
            transform.gameObject.SetActive(false);
        }
    }
}
