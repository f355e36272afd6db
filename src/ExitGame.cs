/*
 * Wires the door button to open the quit panel and the exit button to a scene change with -1, and
 * shows the medal count when a text field is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ExitGame : MonoBehaviour {

	public GameObject quitPanel;
	public Button doorBtn, exitBtn;
	public Text medalsTxt;
	void Awake () {
		doorBtn.onClick.AddListener(()=>openExitDialog());
		exitBtn.onClick.AddListener (()=>exitGame ());
		if (medalsTxt != null) {
			GameMamager.Instance.showMedals (medalsTxt);
		}
		
	}
	void openExitDialog(){
		quitPanel.SetActive (true);
	}
	void exitGame(){
		Tools.Instance.ChangeScene (-1, 0f);
	}
}
