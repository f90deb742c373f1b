/*
 * Profile popup with normal, nickname and icon panels. Awake loads student and educator icon
 * sprites from Resources and builds one toggle per student icon. Popup fills the nick and icon
 * views and preselects the current icon. Accepting a nick or icon sends an M05Header request and,
 * on an M05Header reply, saves the value to GameData and closes every panel.
 */
using System;
using System.Collections.Generic;
using System.Json;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ProfileDialog : Scenegleton<ProfileDialog>
{
    public GameObject NormalPopup;
    public GameObject NickPopup;
    public GameObject IconPopup;

    public InputField NickInput;
    public Text[] Nick;
    public UnityEngine.UI.Image[] Icon;
    public Sprite DefaultIcon;

    public ToggleGroup IconList;
    public List<Toggle> Icons;
    private Sprite[] StudentIcons;
    private Sprite[] EducatorIcons;

    private Action callback;

    void Awake()
    {
        StudentIcons = Resources.LoadAll<Sprite>("manage/StudentIcon");
        EducatorIcons = Resources.LoadAll<Sprite>("manage/EducatorIcon");

        // Existing toggles are reused in order and further ones are cloned from Icons[0], so Icons
        // needs at least one toggle when there are more icons than toggles.
        for (int i = 0; i < StudentIcons.Length; i++)
        {
            Toggle icon;

            if (i < Icons.Count)
            {
                icon = Icons[i];
            }
            else
            {
                icon = Instantiate(Icons[0], IconList.transform);
                Icons.Add(icon);
            }
            icon.GetComponent<UnityEngine.UI.Image>().sprite = StudentIcons[i];
            // icon is declared inside the loop, so each listener captures its own toggle.
            icon.onValueChanged.AddListener((on) => OnToggleIcon(on, icon.GetComponent<UnityEngine.UI.Image>()));
        }
    }

    private bool focused;
    void Update()
    {
        // Uses the focus recorded last frame, so an Enter press still submits when it has already
        // taken focus off the field this frame.
        if(focused)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                OnAcceptNick();
            }
        }
        focused = NickInput.isFocused;
    }

    public string MyNick
    {
        // An empty nick gives null; otherwise the name is passed through StringUtils.Strimit with
        // limit 20 and the ... suffix.
        get { return string.IsNullOrEmpty(getNick) ? null : StringUtils.Strimit(getNick, 20, "..."); }
    }

    public string MyNickTen
    {
        get { return StringUtils.Strimit(getNick, 10, "..."); }
    }

    private string getNick
    {
        get { return (GLogin.deviceLogin == false) ? GameData.getName() : GLogin.getName(); }
    }

    public string MyIcon
    {
        get { return (GLogin.deviceLogin == false) ? GameData.getIcon() : GLogin.icon; }
    }
    public Sprite GetStudentIconWithNumber(string icon)
    {
        int index = Array.FindIndex(StudentIcons, (ic) => ic.name == icon);
        if (index != -1)
            return StudentIcons[index];
        return DefaultIcon;
    }

    public Sprite GetStudentIconWithIndex(int index)
    {
        // Wraps the index, e.g. index 7 with 5 icons gives icon 2.
        return StudentIcons[index % StudentIcons.Length];
    }
    
    public Sprite GetEducatorIconWithNumber(string icon)
    {
        int index = Array.FindIndex(EducatorIcons, (ic) => ic.name == icon);
        if (index != -1)
            return EducatorIcons[index];
        return DefaultIcon;
    }

    public Sprite GetEducatorIconWithIndex(int index)
    {
        return EducatorIcons[index % EducatorIcons.Length];
    }
    
    public void Popup(string nick, Action callback = null)
    {
        this.callback = callback;

        for (int i = 0; i < Nick.Length; i++)
            Nick[i].text = nick;

        var ic = GetStudentIconWithNumber(MyIcon);
        for (int i = 0; i < Icon.Length; i++)
            Icon[i].sprite = ic;

        // When the current icon is not among the toggles, switching off is allowed so the group
        // can have no toggle on.
        int icon_index = Icons.FindIndex(icon => icon.GetComponent<UnityEngine.UI.Image>().sprite.name == ic.name);
        if (icon_index == -1)
        {
            IconList.allowSwitchOff = true;
        }
        else
            Icons[icon_index].isOn = true;

        NormalPopup.SetActive(true);
    }

    private string selectIconNumber;

    public void OnClose()
    {
        if (NickPopup.activeSelf)
        {
            NickPopup.SetActive(false);
            NormalPopup.SetActive(true);
        }
        else if (IconPopup.activeSelf)
        {
            IconPopup.SetActive(false);
            NormalPopup.SetActive(true);
        }
        else if (NormalPopup.activeSelf)
        {
            NormalPopup.SetActive(false);
        }

    }

    public void OnModifyNick()
    {
        NormalPopup.SetActive(false);
        NickPopup.SetActive(true);
    }

    public void OnModifyIcon()
    {
        NormalPopup.SetActive(false);
        IconPopup.SetActive(true);
    }

    public void OnToggleIcon(bool on, UnityEngine.UI.Image icon)
    {
        // Once a toggle turns on, the group again requires one toggle to stay on.
        if (on)
            IconList.allowSwitchOff = false;
        icon.transform.Find("Check").gameObject.SetActive(on);
        // Records the sprite name of the toggle that changed, whether it turned on or off.
        selectIconNumber = icon.sprite.name;
    }

    public void OnAcceptNick()
    {
        if (string.IsNullOrEmpty(NickInput.text))
            return;

        // Sends the new nick with the current icon; GameData is updated only when the reply is an
        // M05Header.
        AppComm.getResponse2(new NewRequest(new M05Header(NickInput.text, MyIcon)), (NewHeader header) =>
        {
            if (header is M05Header)
            {
                GameData.setName(NickInput.text);

                CloseAll();
            }
        });
    }

    public void OnAcceptIcon()
    {
        // Sends MyNick, which is null for an empty name, with the selected icon name.
        AppComm.getResponse2(new NewRequest(new M05Header(MyNick, selectIconNumber)), (NewHeader header) =>
        {
            if (header is M05Header)
            {
                GameData.setIcon(selectIconNumber);
                
                CloseAll();
            }
        });
    }

    private void CloseAll()
    {
        // The callback given to Popup runs before the panels are hidden.
        if (callback != null) callback();
        NormalPopup.SetActive(false);
        NickPopup.SetActive(false);
        IconPopup.SetActive(false);
    }

    /// <summary>
    /// Closes one level per call and returns false while it had a panel to close; true means
    /// nothing was open.
    /// </summary>
    public bool OnBack()
    {
        if (NickPopup.activeSelf)
        {
            NickPopup.SetActive(false);
            NormalPopup.SetActive(true);
            return false;
        }
        if(IconPopup.activeSelf)
        {
            IconPopup.SetActive(false);
            NormalPopup.SetActive(true);
            return false;
        }
        if(NormalPopup.activeSelf)
        {
            NormalPopup.SetActive(false);
            return false;
        }

        return true;
    }
}
