/*
 * Animates an unlock popup: it grows in, lights one icon, and counts the shown card number down by
 * one, revealing the icon group once that hits zero. ShowCardNow starts a chain of delayed calls
 * (UpdateCard, then UpdateCardsNeededText, then ShowUnlocked), and cardsAvalbleInt carries the
 * count between them.
 */
using UnityEngine;
using DG.Tweening;

public class unlockCardIcons : MonoBehaviour
{

	public GameObject cardsNeededGroup;
	public GameObject cardsNeededTextObject;
	public UILabel cardsNeededText;
	public GameObject bottomTextObject;
	[SerializeField]
	private bool newLevel;
	public GameObject villagerGroup;
	public GameObject[] villagerIcons;

	private int cardsAvalbleInt;
	private int i;
	// Use this for initialization
	public void Start()
    {
		// Starts almost invisible so the scale-up in ShowCardNow acts as the entrance.
		gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
    }
    public void ShowCardNow(Vector3 cardNum)
    {
		gameObject.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBack);
		// x picks a block of five icons and y, counted from 2, picks the slot in it: x=2, y=4
		// gives index 7.
		villagerIcons[(int)(cardNum.x-1)*5+ (int)(cardNum.y-2)].SetActive(true);
		cardsAvalbleInt = (int)cardNum.z;
		cardsNeededText.text = cardsAvalbleInt.ToString();
		Invoke("UpdateCard", 1.25f);
	}
	private void UpdateCard()
	{
		// The text swap runs in OnComplete while the label is fully shrunk, and the regrow below
		// waits 0.15s so it follows the shrink.
		cardsNeededTextObject.transform.DOScale(new Vector3(0, 0, 1), 0.15f).SetEase(Ease.InSine).OnComplete(UpdateCardsNeededText);
		cardsNeededTextObject.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack).SetDelay(0.15f);
	}
	private void UpdateCardsNeededText()
    {
		
		cardsNeededText.text = (cardsAvalbleInt-1).ToString();
		if ((cardsAvalbleInt - 1) == 0)
		{
			Invoke("ShowUnlocked", 1);
		}


	}
	private void ShowUnlocked()
    {
		cardsNeededGroup.transform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InBack);
		villagerGroup.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.InOutSine);
		villagerGroup.transform.DOScale(new Vector3(1.38f,1.38f,1),0.25f).SetEase(Ease.InOutSine);
		villagerGroup.transform.DOScale(new Vector3(1.21f, 1.21f, 1), 0.25f).SetEase(Ease.InOutSine).SetDelay(0.25f);
		bottomTextObject.SetActive(true);
		bottomTextObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		bottomTextObject.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.15f);
		bottomTextObject.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
	}

}
