/*
 * Plays the villager-card unlock popup. ShowCardNow grows the popup in, lights the matching
 * villager icon and shows the card count. After a 1.25s pause, UpdateCard shrinks the count label,
 * shows one less and regrows it. If that leaves zero, ShowUnlocked follows a second later, hiding
 * the count, centring and pulsing the villager group and popping in the bottom text.
 */
using UnityEngine;
using DG.Tweening;

public class unlockCardVillagers : MonoBehaviour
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
		gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
    }
	public void ShowCardNow(Vector2 cardNum)
    {
		gameObject.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBack);
		// Villager numbers start at 1: x=1 lights villagerIcons[0].
		villagerIcons[(int)(cardNum.x-1)].SetActive(true);
		cardsAvalbleInt = (int)cardNum.y;
		cardsNeededText.text = cardsAvalbleInt.ToString();
		Invoke("UpdateCard", 1.25f);
	}
	private void UpdateCard()
	{
		// The shrink's OnComplete changes the text out of sight, and the second tween is delayed
		// by the shrink's 0.15s.
		cardsNeededTextObject.transform.DOScale(new Vector3(0, 0, 1), 0.15f).SetEase(Ease.InSine).OnComplete(UpdateCardsNeededText);
		cardsNeededTextObject.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack).SetDelay(0.15f);
	}
	private void UpdateCardsNeededText()
    {
		
		cardsNeededText.text = (cardsAvalbleInt-1).ToString();
		if ((cardsAvalbleInt - 1) == 0)
		{
			// Only an original count of exactly 1 reaches this, since the field is never
			// decremented.
			Invoke("ShowUnlocked", 1);
		}


	}
	private void ShowUnlocked()
    {
		cardsNeededGroup.transform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InBack);
		villagerGroup.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.InOutSine);
		villagerGroup.transform.DOScale(new Vector3(1.15f,1.15f,1), 0.25f).SetEase(Ease.InOutSine);
		villagerGroup.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutSine).SetDelay(0.25f);
		bottomTextObject.SetActive(true);
		// Reset to tiny before the pop so the text scales in from nearly nothing.
		bottomTextObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		bottomTextObject.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.15f);
		bottomTextObject.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
	}

}
