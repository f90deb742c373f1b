/*
 * Drives a scene-level dialog with four panels: a notice or yes/no prompt, an add-learner or
 * nickname input, a modify-learner menu and a coupon choice. Callers open a panel through OK,
 * YesNo or one of the Popup methods. These fill the shared Text and Image fields and keep
 * callbacks in fields, which the UI button handlers such as OnAccept, OnReject and
 * OnConfirmAddLearner read later. Adding a learner takes two steps: an A03 request checks the ID,
 * then the same panel switches to nickname entry and an A04 request adds the learner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog2 : Scenegleton<Dialog2> {

    private const int OneButtonBGSize = 640;
    private const float OneButtonLayoutSpacing = 26.8f;
    private const int TwoButtonBGSize = 712;
    private const float TwoButtonLayoutSpacing = 35.8f;

    private const int BiGSize = 860;
    private const float BigLayoutSpacing = 32.8f;

    private const int NormalBottomPad = 24;
    private const int BigBottomPad = 41;

    public GameObject NormalObj;
    public VerticalLayoutGroup NormalLayout;

    public UnityEngine.UI.Image NormalBG;

    public Sprite[] ButtonSprites;

    private bool addLearnerFromAlarm = false;
    public UnityEngine.UI.Image AcceptButton;
    public UnityEngine.UI.Image RejectButton;
    public Text Title, Content;
    private bool check;

    private Action yes, no;
    private Action<bool> yesWithCheck, noWithCheck;

    /// <summary>
    /// Enter submits only if the input field was already focused on the previous frame, because
    /// focused is refreshed after the check.
    /// </summary>
    void Update()
    {
        if (focused)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                OnConfirmAddLearner();
            }
        }
        focused = InputLearnerID.isFocused;
    }

    /// <summary>
    /// Maps known button captions to sprite slots; the confirm caption uses slot 0 in single-button
    /// layout and slot 1 otherwise. Any other caption yields null, leaving the button without a
    /// sprite.
    /// </summary>
    private Sprite GetButtonSprite(string buttonText, bool isOne = false)
    {
        if (buttonText == "확인")
            return (isOne ? ButtonSprites[0] : ButtonSprites[1]);
        if (buttonText == "취소")
            return ButtonSprites[2];
        if (buttonText == "삭제")
            return ButtonSprites[3];
        if (buttonText == "넣어두기")
            return ButtonSprites[4];
        if (buttonText == "거절")
            return ButtonSprites[5];
        if (buttonText == "수락")
            return ButtonSprites[6];
        return null;
    }

    /// <summary>
    /// The two-button layout widens the background from 640 to 712 and the content from 580 to 652,
    /// keeping a 60-unit margin in both.
    /// </summary>
    private void SetLayout(bool isOne = true)
    {
        if (isOne)
        {
            NormalBG.rectTransform.sizeDelta = new Vector2(OneButtonBGSize, NormalBG.rectTransform.sizeDelta.y);
            NormalLayout.spacing = OneButtonLayoutSpacing;
            Content.rectTransform.sizeDelta = new Vector2(580, Content.rectTransform.sizeDelta.y); ;
        }
        else
        {
            NormalBG.rectTransform.sizeDelta = new Vector2(TwoButtonBGSize, NormalBG.rectTransform.sizeDelta.y);
            NormalLayout.spacing = TwoButtonLayoutSpacing;
            Content.rectTransform.sizeDelta = new Vector2(652, Content.rectTransform.sizeDelta.y); ;
        }
    }

    /// <summary>
    /// Shows a single-button notice with centered text and hides the check row and reject button.
    /// Only the plain yes callback is stored, so a check callback of a prompt still open when this
    /// is called would still fire on accept.
    /// </summary>
    public void OK(string title, string content, string okButtonText, Action ok = null)
    {
        NormalObj.SetActive(true);
        CheckObj.transform.parent.gameObject.SetActive(false);

        SetLayout();

        Title.gameObject.SetActive(true);
        Title.text = title;
        Content.text = content;
        Content.alignment = TextAnchor.MiddleCenter;
        AcceptButton.sprite = GetButtonSprite(okButtonText, true);
        AcceptButton.SetNativeSize();
        RejectButton.gameObject.SetActive(false);

        yes = ok;
        // Forces the layout to recompute immediately, so the new sizes and text apply in the same
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(NormalLayout.GetComponent<RectTransform>());
    }

    private void SetYesNo(string title, string content, string yesButtonText, string noButtonText)
    {
        SetLayout(false);

        // In yes/no mode an empty title hides the title row, whereas OK always shows it.
        Title.gameObject.SetActive(!string.IsNullOrEmpty(title));

        Title.text = title;
        Content.text = content;
        Content.alignment = TextAnchor.UpperLeft;

        AcceptButton.sprite = GetButtonSprite(yesButtonText);
        AcceptButton.SetNativeSize();

        RejectButton.gameObject.SetActive(true);
        RejectButton.sprite = GetButtonSprite(noButtonText);
        RejectButton.SetNativeSize();
        LayoutRebuilder.ForceRebuildLayoutImmediate(NormalLayout.GetComponent<RectTransform>());
    }

    public void YesNo(string title, string content, string yesButtonText, string noButtonText, Action yes = null, Action no = null)
    {
        NormalObj.SetActive(true);
        CheckObj.transform.parent.gameObject.SetActive(false);

        SetYesNo(title, content, yesButtonText, noButtonText);

        // These plain callbacks are run at most once, because OnAccept and OnReject clear them
        // before invoking the chosen one.
        this.yes = yes;
        this.no = no;
    }


    public void YesNo(string title, string content, string yesButtonText, string noButtonText, string checkText, Action<bool> yes = null, Action<bool> no = null)
    {
        NormalObj.SetActive(true);
        CheckObj.transform.parent.gameObject.SetActive(true);
        // The check row opens with its box ticked; its state reaches the callbacks only through
        // the value OnCheck stores.
        CheckObj.isOn = true;
        CheckMessage.text = checkText;
        SetYesNo(title, content, yesButtonText, noButtonText);

        this.yesWithCheck = yes;
        this.noWithCheck = no;
    }

    /// <summary>
    /// Toggle handler; the value stored here is what OnAccept and OnReject pass to the check
    /// callbacks.
    /// </summary>
    public void OnCheck(bool check)
    {
        this.check = check;
    }

    /// <summary>
    /// Hides the panel before running the callback, so a callback that opens another dialog is not
    /// hidden again. All callbacks are cleared before the chosen one runs, so one that opens another
    /// dialog keeps that dialog's callbacks.
    /// </summary>
    public void OnAccept()
    {
        NormalObj.SetActive(false);
        // Locals keep the chosen callbacks and the check value across the clear below.
        Action onYes = yes;
        Action<bool> onYesWithCheck = yesWithCheck;
        bool checkValue = this.check;
        ClearNormalCallbacks();
        if (onYes != null)
        {
            onYes();
        }
        if (onYesWithCheck != null)
        {
            onYesWithCheck(checkValue);
        }
    }

    private void ClearNormalCallbacks()
    {
        yes = null;
        yesWithCheck = null;
        no = null;
        noWithCheck = null;
    }

    /// <summary>
    /// Mirror of OnAccept for the reject button; yes-side callbacks are cleared as well.
    /// </summary>
    public void OnReject()
    {
        NormalObj.SetActive(false);
        Action onNo = no;
        Action<bool> onNoWithCheck = noWithCheck;
        bool checkValue = this.check;
        ClearNormalCallbacks();
        if (onNo != null)
        {
            onNo();
        }
        if (onNoWithCheck != null)
        {
            onNoWithCheck(checkValue);
        }
    }

    public GameObject AddLearnerObj, ProfileIcon;
    public Toggle CheckObj;
    public RectTransform InputFrame;
    public InputField InputLearnerID;
    /// <summary>
    /// Keys for the notice text shown under the input field.
    /// </summary>
    private enum InputState
    {
        EmptyID,
        NotFoundID,
        InputNick,
        Own
    }
    private readonly Dictionary<InputState, string> inputMessage = new Dictionary<InputState, string>()
    {
        { InputState.EmptyID, "아이디를 입력해 주세요" },
        { InputState.NotFoundID, "입력하신 사용자를 찾을 수 없습니다. 확인 후 다시 입력해 주세요." },
        { InputState.InputNick, "닉네임을 입력해주세요(20자 이하)" },
        { InputState.Own, "자신은 검색할 수 없습니다" },
    };
    public Text PlaceHolder;
    public Text AddLearnerTitle, InputLabel, ProfileNick;
    public Text InputNotice;
    public Text CheckMessage;
    private Action<string> LearnerConfirm;
    private User.TYPE currentUserType = User.TYPE.TCH;

    private readonly Dictionary<User.TYPE, string> typeString = new Dictionary<User.TYPE, string>()
    {
        { User.TYPE.TCH, "선생님/부모님" },
        { User.TYPE.STU, "학습자" }
    };

    public string GetTypeString(User.TYPE usertype)
    {
        return typeString.ContainsKey(usertype) ? typeString[usertype] : "";
    }

    private Action addLearnerCallback;
    public void OnCloseAddLearner()
    {
        PopupAddLearner();
    }

    /// <summary>
    /// Calling with NONE (the default) closes the add-learner panel and stops this component's
    /// coroutines. Any other type resets the panel to ID entry for that user type, and callback
    /// runs only after a successful add.
    /// </summary>
    public void PopupAddLearner(User.TYPE usertype = User.TYPE.NONE, Action callback = null)
    {
        addLearnerCallback = callback;
        LearnerConfirm = null;

        if (usertype == User.TYPE.NONE)
        {
            AddLearnerObj.SetActive(false);
            StopAllCoroutines();
            return;
        }

        currentUserType = usertype;
        SetPopupAddLearner(usertype);
        AddLearnerObj.SetActive(true);
    }

    /// <summary>
    /// Reuses the add-learner panel in nickname mode; when confirm is given, OnConfirmAddLearner
    /// hands it the typed nickname instead of sending an add request.
    /// </summary>
    public void PopupLearnerNick(string title, string inputLabel, string nick, Action<string> confirm = null)
    {
        LearnerConfirm = confirm;
        SetPopupLearnerNick(nick);
        AddLearnerTitle.text = title;
        InputLabel.text = inputLabel;
        AddLearnerObj.SetActive(true);
    }

    private void SetPopupAddLearner(User.TYPE usertype)
    {
        // ID mode raises the input frame to y 10.5 and sets a character limit of 0, which
        // InputField treats as unlimited.
        InputFrame.transform.localPosition = new Vector2(InputFrame.transform.localPosition.x, 10.5f);
        AddLearnerTitle.text = GetTypeString(usertype) + " 추가";
        InputLabel.text = "아이디 :";
        InputNotice.text = "";
        InputLearnerID.text = "";
        InputLearnerID.characterLimit = 0;
        PlaceHolder.text = "예시) user@mail.example";
        ProfileIcon.SetActive(false);
    }

    private void SetPopupLearnerNick(string id)
    {
        // Nickname mode lowers the input frame to y -23.5 and caps input at 20 characters. The
        // passed id is kept in email for the add request and shown shortened to 20 characters.
        InputFrame.transform.localPosition = new Vector2(InputFrame.transform.localPosition.x, -23.5f);
        InputLabel.text = "닉네임 :";
        InputNotice.text = inputMessage[InputState.InputNick];
        ProfileIcon.SetActive(true);
        InputLearnerID.text = "";
        InputLearnerID.characterLimit = 20;
        PlaceHolder.text = "예시) 홍길동";
        this.email = id;
        ProfileNick.text = StringUtils.Strimit(id, 20, "...");
    }
    bool focused;
    private string email;
    public void OnConfirmAddLearner()
    {
        // An active ProfileIcon marks nickname mode, the second step of the flow.
        if (ProfileIcon.activeSelf)
        {
            // An empty nickname is ignored without showing a notice.
            if (string.IsNullOrEmpty(InputLearnerID.text))
                return;

            if (LearnerConfirm == null)
            {
                // Adding a new learner sends the checked ID and the typed nickname. Whatever the
                // result, the panel closes; on success a notice appears whose confirm runs
                // addLearnerCallback.
                AppComm.getResponse2(new NewRequest(new A04Header(currentUserType, A04Header.EDITMODE.NEW, this.email, InputLearnerID.text)),
                    (result) =>
                    {
                        AddLearnerObj.SetActive(false);
                        StopAllCoroutines();
                        if (result)
                            Scenegleton<NativePlugin>.Instance.Accept(InputLearnerID.text + "님이 " + GetTypeString(currentUserType) + "로 추가 되었습니다.", "확인", () =>
                            {
                                if (addLearnerCallback != null)
                                    addLearnerCallback();
                            });
                    });
            }
            else
            {
                // Runs the caller's handler with the typed nickname and clears the handler, so it
                // fires once.
                LearnerConfirm(InputLearnerID.text);
                LearnerConfirm = null;
            }

            return;
        }
        else if (string.IsNullOrEmpty(InputLearnerID.text))
        {
            InputNotice.text = inputMessage[InputState.EmptyID];
        }
        else
        {
            // First step: looks up the typed ID. A null uid shows the server message, or the
            // default not-found text if there is none; a found uid switches the panel to nickname
            // entry for that ID.
            AppComm.getResponse(new NewRequest(new A03Header(currentUserType, InputLearnerID.text)),
                (uid, message) =>
                {
                    if (!uid.HasValue)
                        InputNotice.text = string.IsNullOrEmpty(message) ? inputMessage[InputState.NotFoundID] : message;
                    else
                        SetPopupLearnerNick(InputLearnerID.text);
                }, true);
        }
    }

    //수정
    public GameObject ModifyLearnerObj;
    public Text ModifyLearnerTitle, ModifyNick, ModifyID;

    private User modifyUser;
    private Action<int, string> modifyCallback;
    /// <summary>
    /// Keeps the selected user and the callback for the rename and delete actions below; the
    /// typeString lookup throws for a type it lacks, such as NONE.
    /// </summary>
    public void PopupModifyLearner(User modifyUser, Action<int, string> callback = null)
    {
        this.modifyUser = modifyUser;
        this.modifyCallback = callback;
        ModifyLearnerObj.SetActive(true);
        ModifyLearnerTitle.text = typeString[modifyUser.usertype] + " 정보 변경";
        ModifyNick.text = StringUtils.Strimit(modifyUser.nick, 20, "...");
        ModifyID.text = "ID : " + modifyUser.email;
    }

    public void OnCloseModify()
    {
        ModifyLearnerObj.SetActive(false);
    }

    public void OnModifyNick()
    {
        OnCloseModify();
        // Renaming closes the menu and reopens the input panel in nickname mode, showing the
        // current nick. After a successful A04 MOD, the callback receives the user's idx and the
        // new nick.
        PopupLearnerNick(typeString[modifyUser.usertype] + " 닉네임 변경", "닉네임", modifyUser.nick, (newNick) =>
        {
            AppComm.getResponse2(new NewRequest(new A04Header(modifyUser.usertype, A04Header.EDITMODE.MOD, modifyUser.idx, newNick)),
                (res) =>
                {
                    OnCloseAddLearner();
                    if (res)
                        if (modifyCallback != null)
                            modifyCallback(modifyUser.idx, newNick);
                });
        });
    }

    public void OnRemove()
    {
        OnCloseModify();
        // Deletion asks for confirmation first; after an A04 DEL reply of type A04Header, the
        // callback receives idx with a null nick.
        Scenegleton<Dialog2>.Instance.YesNo(typeString[modifyUser.usertype] + " 삭제", modifyUser.nick + typeString[modifyUser.usertype] + "에 관련된 모든 데이터가 지워집니다.\n정말 삭제 하시겠습니까?",
             "삭제", "취소", () =>
             {
                 AppComm.getResponse(new NewRequest(new A04Header(modifyUser.usertype, A04Header.EDITMODE.DEL, modifyUser.idx)), (NewHeader res) =>
                 {
                     if (res is A04Header)
                         if (modifyCallback != null)
                             modifyCallback(modifyUser.idx, null);
                 });

             }, null);
    }

    /// <summary>
    /// Closes the first open panel in the order notice, add-learner, modify, coupon, and returns
    /// false; it returns true only when none was open.
    /// </summary>
    public bool OnBack()
    {
        if (NormalObj.activeSelf)
        {
            NormalObj.SetActive(false);
            // A notice dismissed with back clears its callbacks, so neither yes nor no runs.
            ClearNormalCallbacks();
            return false;
        }
        else if (AddLearnerObj.activeSelf)
        {
            AddLearnerObj.SetActive(false);
            return false;
        }
        else if (ModifyLearnerObj.activeSelf)
        {
            ModifyLearnerObj.SetActive(false);
            return false;
        }
        else if (CouponObj.activeSelf)
        {
            CouponObj.SetActive(false);
            return false;
        }
        return true;
    }

    public GameObject CouponObj;
    private Action onlyNumber;
    private Action allInfo;

    /// <summary>
    /// Each coupon button runs its own stored action and then closes the panel.
    /// </summary>
    public void PopupCoupon(Action onlyNumber, Action allInfo)
    {
        this.onlyNumber = onlyNumber;
        this.allInfo = allInfo;
        CouponObj.SetActive(true);
    }

    public void OnCloseCoupon()
    {
        CouponObj.SetActive(false);
    }

    public void OnlyNumber()
    {
        onlyNumber();
        OnCloseCoupon();
    }

    public void OnAllInfo()
    {
        allInfo();
        OnCloseCoupon();
    }

}
