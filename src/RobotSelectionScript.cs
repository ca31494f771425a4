/*
 * Drives the robot selection screen: left and right buttons move an index across parallel arrays
 * of robot models and data panels, showing only the selected pair. Next maps the index to a robot
 * type, stores that robot on the player and loads the attack scene for the selected level, while
 * Back returns to level selection. Each button action notifies the scene's EventBroadcaster.
 */
using UnityEngine;

public class RobotSelectionScript : MonoBehaviour
{
	
	public GameObject[] robots;
    public GameObject[] robotDatas;
	public GameObject loading;
	private int index;
    // Use this for initialization
    void Start()
    {
        AdMob.ShowInterstitial();
	}
	
	
	public void SelectionRightButtonClicked()
	{
		index++;
		// Past the last robot the index is clamped back, e.g. with 3 robots index 3 becomes 2 and
		// the display stays unchanged.
		if (index < robots.Length)
		{
			ResetRobotSelection();
			SelectRobot(index);
		}
		else
		{
			index = robots.Length - 1;
		}
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster>().SelectionChangeEvent();
	}
	
	public void SelectionLeftButtonClicked()
	{
		index--;
		// Below the first robot the index is clamped to 0, leaving the current display as it was.
		if (index > -1)
		{
			ResetRobotSelection();
			SelectRobot(index);
		}
		else
		{
			index = 0;
		}
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster>().SelectionChangeEvent();
	}

    public void NextButtonClicked(){
		ResetRobotSelection();
		loading.SetActive(true);
		// Index 0 and 1 map to the first two robot types; any other index selects Robot3.
		if(index == 0){
			MainGame.Instance.Player.playerRobot = MainGame.Instance.RobotsDictionary[RobotType.Robot1];
		}
		else if(index == 1){
			MainGame.Instance.Player.playerRobot = MainGame.Instance.RobotsDictionary[RobotType.Robot2];
		}
		else{
			MainGame.Instance.Player.playerRobot = MainGame.Instance.RobotsDictionary[RobotType.Robot3];
		}
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
        // The scene name is the attack scene prefix with the selected level number appended.
        Application.LoadLevel("SteelCityFighterAttackScene"+Constants.selectedLevel);
    }

	public void BackButtonClicked(){
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		Application.LoadLevel("LevelSelectionSceneNew");
	}
	
	public void ResetRobotSelection()
	{
		for (int i = 0; i < robots.Length; i++)
		{
			robots[i].SetActive(false);
		}
        for (int j = 0; j < robotDatas.Length; j++)
        {
            robotDatas[j].SetActive(false);
        }
    }
	
	/// <summary>
	/// Both arrays are indexed in parallel, so each must hold at least index plus one entries.
	/// </summary>
	public void SelectRobot(int index)
	{
		robots[index].SetActive(true);
        robotDatas[index].SetActive(true);
    }
}
