/*
 * Level-select screen where scenIndex picks one of eight boards, 0 to 7. Clicks that raycast onto
 * objects tagged Right or Left step through the boards, swap the board texture and reload the best
 * time saved under "min" and "sec" plus the 1-based level number. The back and play GUI textures
 * are polled every frame, by mouse in the editor and by touch on iOS and Android.
 */
using UnityEngine;
using System.Collections;

public class Gallery : MonoBehaviour 
{
	public GUITexture back;   
	public GUITexture play;
	public GUITexture locked;
	public GUITexture board;
	public Texture2D[] boardTexture;
	public GUIText bestTime;
	public static bool is_restart;
	public AudioClip click;
	public GameObject mainMenu;
	public int min;
	public int sec;
	public Texture2D lockedTexture;
	public Texture2D playTexture;
	
	public float distance = 50;
	
	public static int scenIndex;
	
	public AudioClip clickSound;
	public GameObject ADsManager;
	
	void Start()
	{
		
		// scenIndex is static, so it is reset here; a missing PlayerPrefs key reads as 0, which
		// shows Best Time 00:00.
		scenIndex = 0;
		min = PlayerPrefs.GetInt("min" + (scenIndex + 1));
		sec = PlayerPrefs.GetInt("sec" + (scenIndex + 1));
		Debug.Log(""+ min + ":" + sec);
		bestTime.fontStyle = FontStyle.Bold;
		bestTime.text = "Best Time : " + min.ToString("00") + ":" + sec.ToString("00");
	}
	public IEnumerator ShowButtons()
	{
		yield return new WaitForSeconds(2);
		back.active = true;
		play.active = true;
		board.active = true;
		bestTime.active = true;
		
		ADsManager.GetComponent<AdColonyManager>().ShowAdColonyADs();
	}
	public void HideButtons()
	{
		back.active = false;	
		play.active = false;
		bestTime.active =false;
	}
	void Update()
	{
		// Font size scales with screen width from 20 at 640 pixels, so a 1280-pixel-wide screen
		// gives 40.
		bestTime.fontSize = 20 * Screen.width /640;
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.tag == "Right")
				{
					if(scenIndex < 7)
					{
						ButtonSound();
						// The pre-increment moves to the next board before indexing, so
						// boardTexture needs eight entries to reach index 7.
						board.texture = boardTexture[++scenIndex];
						GameObject.Find("Right").animation.Play("moveUpDown");
						// Moving right only ever sets the locked state and moving left only clears
						// it; with LevelUnlocked at 2, stepping from 2 to 3 locks and stepping
						// back to 2 unlocks.
						if(scenIndex > PlayerPrefs.GetInt("LevelUnlocked"))
						{
							locked.active = true;
							play.texture = lockedTexture;
						}
						min = PlayerPrefs.GetInt("min" + (scenIndex + 1));
						sec = PlayerPrefs.GetInt("sec" + (scenIndex + 1));
						bestTime.text = "Best Time : " + min.ToString("00") + ":" + sec.ToString("00");
						Debug.Log(""+ min + ":" + sec);
					}
				}
				else if(hit.collider.tag == "Left")
				{
					if(scenIndex > 0)
					{
						ButtonSound();
						board.texture =  boardTexture[--scenIndex];
						Debug.Log("scenIndex" + scenIndex);
						GameObject.Find("Left").animation.Play("moveUpDown2");
						
					if(scenIndex <= PlayerPrefs.GetInt("LevelUnlocked"))
						{
							locked.active = false;
							play.texture = playTexture;
						}
						min = PlayerPrefs.GetInt("min" + (scenIndex + 1));
						sec = PlayerPrefs.GetInt("sec" + (scenIndex + 1));
						bestTime.text = "Best Time : " + min.ToString("00") + ":" + sec.ToString("00");
						Debug.Log(""+ min + ":" + sec);
					}
				}
			}
		}
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			ForMouse();
		else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				ForTouch();
	}
	public void ForMouse()
	{
		if(Input.GetMouseButton(0) && back.HitTest(Input.mousePosition))
		{
			ButtonSound();
			Application.LoadLevel("MainMenu");
		}
		else if(Input.GetMouseButton(0) && play.HitTest(Input.mousePosition))
			{
				ButtonSound();
				// Play acts only while the shown texture is named "play"; the Right and Left
				// handlers switch it between lockedTexture and playTexture.
				if(play.texture.name == "play")
				{
				HideButtons();
					Application.LoadLevel("Level" + (scenIndex + 1));
				}
			}
	}
	
	public void ForTouch()
	{		
		
		if(Input.touchCount >0)
		{
			foreach (Touch touch in Input.touches) 
			{
				if(touch.phase == TouchPhase.Began)
				{
					if(back.HitTest(touch.position))
					{
						back.color = Color.blue;
						Application.LoadLevel("MainMenu");
					}
					else if(play.HitTest(touch.position))
					{
						play.color = Color.blue;
						ButtonSound();
							if(play.texture.name == "play")
							{
							HideButtons();
								Application.LoadLevel("Level" + (scenIndex + 1));
							}
					}	
				}
				// Ending any touch resets both buttons to gray, undoing the blue highlight set
				// when a touch began.
				if(touch.phase == TouchPhase.Ended)
				{
					play.color = Color.gray;
					back.color = Color.gray;
				}
			}	
		}
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		
	}
	
	public void ShowMainMenu()
	{
		
	}
	
	public void HideMainMenu()
	{
	
	}
	
	public void ButtonSound()
	{
		// A stored sound value of 0, which is also what a missing key returns, means clicks are
		// played.
		if(PlayerPrefs.GetInt("sound") == 0)
			audio.PlayOneShot(clickSound);
	
	}
}
