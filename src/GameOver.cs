/*
 * Hides gui and shows a Chartboost ad on start; SetTitle sets the title text at font size 32.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
	public GameObject gui;
	public GUIText titleText;
	public GameObject ADsManager;
	void Awake()
	{}
	
	void Start ()
	{	
	
		gui.active = false;
		
		ADsManager.GetComponent<ChartBoostManager>().ShowChartBoostADs();
	}
	
	public void SetTitle(string title)
	{
		titleText.text = title;
		titleText.fontSize = 32;
	}
	
	void Update ()
	{
	
	}
}
