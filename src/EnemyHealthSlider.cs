/*
 * Each frame, copies the assigned enemy's robot name and health onto the name label and this
 * object's Slider, doing nothing while no enemy or handler is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthSlider : MonoBehaviour {
	[HideInInspector]
	public GameObject enemy;
	public Text enemyNameText;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		if(enemy!=null){
			EnemyRobotHandler enemyRobotHandler = enemy.GetComponent<EnemyRobotHandler>();
			if(enemyRobotHandler!=null){
				enemyNameText.text = enemyRobotHandler.enemy.EnemyRobot.RobotName;
				gameObject.GetComponent<Slider>().value = enemyRobotHandler.health;
			}
		}
	}
}
