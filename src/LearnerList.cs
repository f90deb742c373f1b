/*
 * One list row for a User: SetUser fills the labels and picks the state text, arrow visibility and
 * button sprite from waitmode. OnArrow hands the user's idx to ArrowAction when one is set, and
 * OnModify opens the modify-learner popup with the user and ModifyAction.
 */
using System;
using System.Json;
using UnityEngine;
using UnityEngine.UI;

public class LearnerList : MonoBehaviour
{
    public Text Me;
    public Text Nick;
    public Text State;
    public GameObject Arrow;
    public UnityEngine.UI.Image ModifyButton;
    public Sprite Pencil;
    public Sprite Minus;

    private User user;

    public Action<int> ArrowAction;
    public Action<int, string> ModifyAction;

    public void SetUser(User user, bool isMe = false)
    {
        this.user = user;
        Me.gameObject.SetActive(isMe);
        Nick.text = user.nick;
        // Only DONE shows the arrow and the pencil; every other waitmode gets the minus sprite.
        if (user.waitmode == User.WAITMODE.DONE)
        {
            State.text = "학습목표";
            Arrow.SetActive(true);
            ModifyButton.sprite = Pencil;
        }
        else
        {
            State.text = "대기중";
            Arrow.SetActive(false);
            ModifyButton.sprite = Minus;
        }
    }

    public void OnArrow()
    {
        if (ArrowAction != null)
            ArrowAction(user.idx);
    }

    public void OnModify()
    {
        Scenegleton<Dialog2>.Instance.PopupModifyLearner(user, ModifyAction);
    }
}
