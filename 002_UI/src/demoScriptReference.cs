/*
 * Animates a jump for the dragon object with DOTween when Space is pressed, and cancels it on a
 * second press. The _jump flag ties the steps together: Update sets it, the last tween's
 * completion callback clears it, and BreakJump clears it after killing every tween with the shared
 * jumping id.
 */
using System.Security.Cryptography;
using DG.Tweening;
using UnityEngine;

public class demoScriptReference : MonoBehaviour
{
    private bool _jump;
    public GameObject dragon;
    public Renderer dragonMaterial;
    // Use this for initialization
    void Start()
    {
        Debug.Log("Ready!");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (_jump == false)
            {
                Debug.Log("Jump!");
                _jump = true;

                // All tweens start now and are sequenced only by delays: squash until 0.15 s, rise
                // to y 30 from 0.15 to 0.4 s while stretching, settle by 0.5 s, fall to y 0 by
                // 0.75 s, squash again and recover by 1.1 s.
                dragon.transform.DOScale(new Vector3(1.25f, 0.7f, 1.25f), 0.150f).SetEase(Ease.OutSine).SetId("jumping");
                dragon.transform.DOMoveY(30f, 0.250f).SetDelay(0.150f).SetEase(Ease.OutSine).SetId("jumping").OnUpdate(UpdateDragon);
                dragon.transform.DOScale(new Vector3(0.75f, 1.15f, 0.75f), 0.150f).SetDelay(0.150f).SetEase(Ease.InSine).SetId("jumping");
                dragon.transform.DOScale(new Vector3(1f, 1f, 1f), 0.200f).SetDelay(0.3f).SetEase(Ease.OutBack).SetId("jumping");
                dragon.transform.DOMoveY(0f, 0.250f).SetDelay(0.5f).SetEase(Ease.InSine).SetId("jumping");
                dragon.transform.DOScale(new Vector3(0.75f, 1.15f, 0.75f), 0.250f).SetDelay(0.5f).SetEase(Ease.InSine).SetId("jumping");
                dragon.transform.DOScale(new Vector3(1.25f, 0.7f, 1.25f), 0.150f).SetDelay(0.75f).SetEase(Ease.OutSine).SetId("jumping");
                // Only this final tween carries the completion callback, so a new jump is accepted
                // after about 1.1 s.
                dragon.transform.DOScale(new Vector3(1f, 1f, 1f), 0.200f).SetDelay(0.9f).SetEase(Ease.OutBack).OnComplete(DoneJumping).SetId("jumping");

                dragonMaterial.material.DOColor(Color.red, 0.4f).SetDelay(0.15f).SetEase(Ease.InOutSine).SetId("jumping");
                dragonMaterial.material.DOColor(Color.white, 0.25f).SetDelay(0.6f).SetEase(Ease.InOutSine).SetId("jumping");
            }
            else
            {
                BreakJump();
            }
        }
    }
    void DoneJumping()
    {
        _jump = false;
    }

    void BreakJump()
    {
        // Killing by id stops the tweens wherever they are, so position, scale and colour are then
        // snapped back by hand.
        DOTween.Kill("jumping");
        _jump = false;
        dragon.transform.position = Vector3.zero;
        dragon.transform.localScale = Vector3.one;
        dragonMaterial.material.color = Color.white;
    }

    public void UpdateDragon()
    {

    }
}
