/*
 * Drives a four-button menu, a two-player side picker and a how-to-play panel from controller
 * sticks and buttons or from touch swipes. currentMenu decides what Update, OnPress and OnDrag do:
 * 1 is the main list, 2 the side picker and 3 the help panel. SelectionMade and BackUp move
 * between these states and show or hide the matching groups. UpdateMenu and PickSide keep the
 * button alphas and player icons in step with selectedButton, p1s and p2s. Chosen sides are
 * written to PlayerPrefs before gameController starts a local or two-player game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class mainMenuTVOS : MonoBehaviour {
	public Text deletemeText;
	public gameController gc;
	/// <summary>
	/// Only element 0 is read or written; it holds the last touch coordinate on the axis the
	/// current menu swipes along.
	/// </summary>
	public Vector2[] lastPosition;

	int screenHeight;

	/// <summary>
	/// Signed drag length summed by OnDrag since the last press, reset to 0 on each press.
	/// </summary>
	float swipeDistance;
    int screenWidth;

	/// <summary>
	/// 1 is the main menu, 2 the side picker, 3 the how-to-play panel.
	/// </summary>
	int currentMenu=1;

	/// <summary>
	/// The highlighted main menu button, kept in 1..4 by UpdateMenu.
	/// </summary>
	int selectedButton=1;
	public CanvasGroup button1;
	public CanvasGroup button2;
	public CanvasGroup button3;
	public CanvasGroup button4;
	public Transform redColumnPos;
	public Transform blueColumnPos;

    public UISprite button1OLD;
    public UISprite button2OLD;
    public UISprite button3OLD;
    public UISprite button4OLD;

	/// <summary>
	/// One latch per stick direction, so a held stick takes one step until it returns inside ±0.5.
	/// </summary>
	bool buttpr1;
	bool buttpr2;
	bool buttpr3;
    bool buttpr4;
    bool buttpr5;
    bool buttpr6;

    /// <summary>
    /// The side each player picked: 0 is none, -1 the blue column, 1 the red column. PickSide never
    /// lets both hold the same nonzero side.
    /// </summary>
    int p1s;
    int p2s;
    public GameObject tvOS_mainMenu;
	public GameObject tvOS_2playerMenu;
	public GameObject player1Icon;
	public GameObject player2Icon;
	public CanvasGroup twoPlayerStartButton;
	public GameObject howToPlayGroup;
	public GameObject oneControllerText;
	int p1Cont = 1;
	int p2Cont = 2;
	// Use this for initialization
	void Start () {
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		StartCoroutine(UpdateJoysticks());
	
	}
	
	/// <summary>
	/// Polls every two seconds until at least two joysticks are reported. It then assigns
	/// controller numbers by whether the first name contains "Remote" and hides the one-controller
	/// message.
	/// </summary>
	IEnumerator UpdateJoysticks ()
	{
		while(Input.GetJoystickNames().Length<2)
		{
        yield return new WaitForSeconds(2);
		}
		if(Input.GetJoystickNames()[0].Contains("Remote"))
		{
		p1Cont=1;
		p2Cont=2;
		}
		else
		{
		p1Cont=2;
		p2Cont=1;
		}
		oneControllerText.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	 switch(currentMenu)
		{
			//MAIN MENU
			case (1):
			if (Input.GetKeyDown(KeyCode.JoystickButton14) || (Input.GetKeyDown(KeyCode.A) && Application.isEditor))
			{
			SelectionMade();
			}
			// Pushing either P1 or P2 stick down (negative vertical) moves the highlight forward
			// one button; pushing up moves it back.
			if(Input.GetAxis("ATV_P1_LeftStick_Vertical")<-0.5f || Input.GetAxis("ATV_P2_LeftStick_Vertical")<-0.5f)
			{
			if(!buttpr1)
				{
				UpdateMenu(1);				
				buttpr1=true;		
				}
			}
			else
			{
			buttpr1=false;						
			}
			if(Input.GetAxis("ATV_P1_LeftStick_Vertical")>0.5f || Input.GetAxis("ATV_P2_LeftStick_Vertical")>0.5f)
			{
			if(!buttpr2)
				{
				UpdateMenu(-1);					
				buttpr2=true;		
				}
			}
			else
			{
			buttpr2=false;								
			}
			break;
			//2 PLAYER MENU
			case (2):
			if (Input.GetKeyDown(KeyCode.JoystickButton0))
			{
			BackUp();
			}
			// Start works only after both players have a side. The sides are saved to PlayerPrefs
			// before the game is started so it can read them.
			if(Input.GetKeyDown(KeyCode.JoystickButton14) && p1s!=0 && p2s!=0)
			{
			PlayerPrefs.SetInt("player1Side",p1s);				
			PlayerPrefs.SetInt("player2Side",p2s);			
			gc.SelectTwoPlayerGame();
			}
			// Player 1's side is read from the P1 or P3 horizontal axis and player 2's from the P2
			// axis, so both players pick in the same frame.
			{
			if(Input.GetAxis("ATV_P1_LeftStick_Horizontal")<-0.5f || Input.GetAxis("ATV_P3_LeftStick_Horizontal")<-0.5f)
			{
			if(!buttpr3)
				{
				PickSide(1,-1);					
				buttpr3=true;		
				}
			}
			else
			{			
			buttpr3=false;						
			}
			if(Input.GetAxis("ATV_P1_LeftStick_Horizontal")>0.5f || Input.GetAxis("ATV_P3_LeftStick_Horizontal")>0.5f)
			{
			if(!buttpr4)
				{
				PickSide(1,1);					
				buttpr4=true;		
				}
			}
			else
			{
			buttpr4=false;								
			}
			}
			{
			if(Input.GetAxis("ATV_P2_LeftStick_Horizontal")<-0.5f)
			{
			if(!buttpr5)
				{
				PickSide(2,-1);					
				buttpr5=true;		
				}
			}
			else
			{			
			buttpr5=false;						
			}
			if(Input.GetAxis("ATV_P2_LeftStick_Horizontal")>0.5f)
			{
			if(!buttpr6)
				{
				PickSide(2,1);					
				buttpr6=true;		
				}
			}
			else
			{
			buttpr6=false;								
			}
			}
			break;
			// In the help panel, the back button, the select button or A in the editor all return
			// to the main menu.
			case (3):
			if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton14) || (Input.GetKeyDown(KeyCode.A) && Application.isEditor))
			{
			BackUp();
			}
			break;
		}
	
	}
	
	/// <summary>
	/// A press records the start coordinate. A release turns the summed drag into at most one menu
	/// step or side pick.
	/// </summary>
	void OnPress(bool pressed)
	{
		switch(currentMenu)
		{
			case(1):
			if (pressed)
			{
				swipeDistance = 0;
				lastPosition[0].y = UICamera.currentTouch.pos.y;
			}
			else
			{
				// A swipe must travel more than half the screen height before release to count.
				// For example, on a 1080-pixel screen the accumulated swipeDistance must be at least 540.
				if (swipeDistance >= screenHeight / 2f)
				{
					UpdateMenu(1);
				}
				else if (swipeDistance < -screenHeight / 2f)
				{
					UpdateMenu(-1);
				}
			}
			break;
			case (2):
			if (pressed)
			{
				swipeDistance = 0;
				lastPosition[0].x = UICamera.currentTouch.pos.x;
			}
			else
			{
				// A swipe must travel more than half the screen width; rightward is red.
				if (swipeDistance >= screenWidth / 2f)
				{
					PickSide(1,1);
				}
				else if (swipeDistance < -screenWidth / 2f)
				{
					PickSide(1, -1);
				}
			}
			break;
		}
		
		
	}
	
	
	void OnDrag (Vector2 delta)
	{
		switch(currentMenu)
		{
		case (1):
		if (lastPosition[0].y != UICamera.currentTouch.pos.y)
			{
			// Previous y minus current y, so a drag toward the bottom of the screen adds positive
			// distance and moves the highlight forward on release.
			swipeDistance += (lastPosition[0].y - UICamera.currentTouch.pos.y);
			lastPosition[0].y = UICamera.currentTouch.pos.y;
			}
		break;
		case (2):
		// Current x minus previous x, so a rightward drag is positive and picks red for player 1
		// on release.
		swipeDistance += (UICamera.currentTouch.pos.x - lastPosition[0].x);
		lastPosition[0].x = UICamera.currentTouch.pos.x;
		break;
		}
	}
	
	
	/// <summary>
	/// Moves the highlight by a and wraps within 1..4, so 0 becomes 4 and 5 becomes 1. Calling it
	/// with 0 only repaints the alphas for the current selectedButton.
	/// </summary>
	void UpdateMenu(int a)
	{
		selectedButton+=a;

		if(selectedButton==0)
		{
		selectedButton=4;
		}
		if(selectedButton==5)
		{
		selectedButton=1;
		}
		switch(selectedButton)
		{
			case(1):
			button1.alpha=1;
			button2.alpha=0.5f;
			button3.alpha=0.5f;
			button4.alpha=0.5f;
			break;
			case(2):
			button1.alpha=0.5f;
			button2.alpha=1;
			button3.alpha=0.5f;
			button4.alpha=0.5f;
			break;
			case(3):
			button1.alpha=0.5f;
			button2.alpha=0.5f;
			button3.alpha=1;
			button4.alpha=0.5f;
			break;
			case(4):
			button1.alpha=0.5f;
			button2.alpha=0.5f;
			button3.alpha=0.5f;
			button4.alpha=1;
			break;

		}
	}
	
	/// <summary>
	/// Button 1 starts a local game with player 1 on red (1) and player 2 on blue (-1). Button 2
	/// opens the side picker and shows the one-controller message if fewer than two joysticks are
	/// connected. Button 3 opens help and button 4 quits.
	/// </summary>
	public void SelectionMade()
    {
    	switch(selectedButton)
    	{
    		case(1):
    		PlayerPrefs.SetInt("player1Side",1);			
	        PlayerPrefs.SetInt("player2Side",-1);
	        gc.SelectLocalGame(false);
	        break;
	        case(2):
	        currentMenu=2;
	        tvOS_mainMenu.SetActive(false);
	        tvOS_2playerMenu.SetActive(true);
	        if(Input.GetJoystickNames().Length<2)
	        {
	        oneControllerText.SetActive(true);
	        }        
	        else 
	        {
	        oneControllerText.SetActive(false);
	        }
	        break;
	        case(3):
	        currentMenu=3;
	        howToPlayGroup.SetActive(true);
	        break;
    		case(4):
	        Application.Quit();
	        break;
    	}
    }
    
  

    public void BackUp()
    {
    	switch(currentMenu)
    	{
    		case(1):
		
	       Application.Quit();
	        break;
    		case(2):
	        currentMenu=1;
	        p1s=0;
	        p2s=0;
			// A zero duration snaps both icons back to the centre at once.
			player1Icon.transform.DOLocalMoveX(0.00f,0,false);
			player2Icon.transform.DOLocalMoveX(0.00f,0,false);
			twoPlayerStartButton.alpha=0.5f;
			tvOS_mainMenu.SetActive(true);
			tvOS_2playerMenu.SetActive(false);
	        // Passing 0 repaints the alphas for the unchanged selectedButton.
	        UpdateMenu(0);
	        break;
	        case(3):
	        currentMenu = 1;
	        tvOS_mainMenu.SetActive(true);
	        howToPlayGroup.SetActive(false);
	        // Leaving help always highlights the first button.
	        selectedButton=1;
	        UpdateMenu(0);
	        break;
    	}
    }
    

    /// <summary>
    /// controllerN is the player (1 or 2) and number is the direction. From the centre, a player
    /// moves into that column unless the other player holds it. From the opposite column, the same
    /// direction returns them to the centre and dims start. Pushing toward the column already held
    /// does nothing. Example: p2s is 1 and player 1 pushes left, so p1s becomes -1, the icon tweens
    /// to the blue column in 0.1 s and start alpha becomes 1.
    /// </summary>
    void PickSide(int controllerN, int number)
    {
    	switch(controllerN)
    	{
    		case(1):
    		if(number==-1)
    		{
			if(p1s==0)
			{
			if(p2s==-1)
				{
				return;
				}
			p1s=-1;
			player1Icon.transform.DOLocalMoveX(blueColumnPos.transform.localPosition.x,0.1f,false).SetEase(Ease.InSine);
			if(p2s==1)
					{
					twoPlayerStartButton.alpha=1;
					}
			}
			else if (p1s==1)
				{
				p1s=0;
				player1Icon.transform.DOLocalMoveX(0,0.1f,false).SetEase(Ease.InSine);
				twoPlayerStartButton.alpha=0.5f;
				}
			}
			else if(number==1)
			{
			if(p1s==0)
			{
			if(p2s==1)
				{
				return;
				}
			p1s=1;
			player1Icon.transform.DOLocalMoveX(redColumnPos.transform.localPosition.x,0.1f,false).SetEase(Ease.InSine);
			if(p2s==-1)
					{
					twoPlayerStartButton.alpha=1;
					}
			}
			else if (p1s==-1)
				{
				p1s=0;
				player1Icon.transform.DOLocalMoveX(0,0.1f,false).SetEase(Ease.InSine);
				twoPlayerStartButton.alpha=0.5f;
				}
			}
    		break;
    		case(2):
    		if(number==-1)
    		{
			if(p2s==0)
			{
			if(p1s==-1)
				{
				return;
				}
			p2s=-1;
			player2Icon.transform.DOLocalMoveX(blueColumnPos.transform.localPosition.x,0.1f,false).SetEase(Ease.InSine);
			if(p1s==1)
					{
					twoPlayerStartButton.alpha=1;
					}
			}
			else if (p2s==1)
				{
				p2s=0;
				player2Icon.transform.DOLocalMoveX(0,0.1f,false).SetEase(Ease.InSine);
				twoPlayerStartButton.alpha=0.5f;
				}
			}
			else if(number==1)
			{
			if(p2s==0)
			{
			if(p1s==1)
				{
				return;
				}
			p2s=1;
			player2Icon.transform.DOLocalMoveX(redColumnPos.transform.localPosition.x,0.1f,true).SetEase(Ease.InSine);
			if(p1s==-1)
					{
					twoPlayerStartButton.alpha=1;
					}
			}
			else if (p2s==-1)
				{
				p2s=0;
				player2Icon.transform.DOLocalMoveX(0,0.1f,false).SetEase(Ease.InSine);
				twoPlayerStartButton.alpha=0.5f;
				}
			}
    		break;
    	}
    }

}
