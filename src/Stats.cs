/*
 * Component holding running totals of currency, score, head shots and enemies killed.
 */
using UnityEngine;

public class Stats : MonoBehaviour {
	
	public float totalCurrency { get; set; }
	public float totalScore	 { get; set; }
	public double totalHeadShots { get; set; }
	public double totalEnemiesKilled { get; set; }
}
