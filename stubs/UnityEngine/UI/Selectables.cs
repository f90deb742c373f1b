// Stand-in for the engine's UI controls: Selectable, Button, Toggle, ToggleGroup, Slider and InputField. They
// keep their state and raise their events; a click or typing comes from the start through UIInput. On scene
// content, a control finds its parts as the engine's default controls are built: the Graphic on its own
// object, and an InputField's "Text" child.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public struct SpriteState {
		public Sprite pressedSprite { get; set; }
	}

	public class Selectable : UIBehaviour {
		public enum Transition {
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		public bool interactable { get; set; } = true;
		public Transition transition { get; set; } = Transition.ColorTint;
		public SpriteState spriteState { get; set; }
		public Graphic targetGraphic { get; set; }

		public Image image {
			get { return targetGraphic as Image; }
			set { targetGraphic = value; }
		}

		protected override void Awake() {
			if (targetGraphic == null) {
				targetGraphic = GetComponent<Graphic>() ?? GetComponent<Image>();
			}
		}
	}

	public class Button : Selectable {
		[Serializable]
		public class ButtonClickedEvent : UnityEvent {
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable {
		public enum ToggleTransition {
			None,
			Fade
		}

		[Serializable]
		public class ToggleEvent : UnityEvent<bool> {
		}

		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();

		ToggleGroup m_Group;
		bool m_IsOn;

		public ToggleGroup group {
			get { return m_Group; }
			set {
				if (m_Group != null) {
					m_Group.toggles.Remove(this);
				}
				m_Group = value;
				if (m_Group != null && isActiveAndEnabled) {
					m_Group.toggles.Add(this);
				}
				if (m_Group != null && m_IsOn && isActiveAndEnabled) {
					m_Group.NotifyToggleOn(this);
				}
			}
		}

		// A change raises onValueChanged. In a group, turning one on turns the others off, and the last one
		// that is on stays on (and reports on) unless the group allows switching off.
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value) {
					return;
				}
				m_IsOn = value;
				if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled) {
					if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)) {
						m_IsOn = true;
						m_Group.NotifyToggleOn(this);
					}
				}
				onValueChanged.Invoke(m_IsOn);
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			if (m_Group != null && !m_Group.toggles.Contains(this)) {
				m_Group.toggles.Add(this);
			}
		}

		protected override void OnDisable() {
			if (m_Group != null) {
				m_Group.toggles.Remove(this);
			}
			base.OnDisable();
		}
	}

	public class ToggleGroup : UIBehaviour {
		[NonSerialized] internal List<Toggle> toggles = new List<Toggle>();

		public bool allowSwitchOff { get; set; }

		internal void NotifyToggleOn(Toggle toggle) {
			foreach (Toggle other in toggles.ToArray()) {
				if (other != toggle) {
					other.isOn = false;
				}
			}
		}

		internal bool AnyTogglesOn() {
			return toggles.Exists(t => t.isOn);
		}
	}

	public class Slider : Selectable {
		float m_Value;

		public virtual float value {
			get { return m_Value; }
			set { m_Value = value; }
		}
	}

	public class InputField : Selectable {
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> {
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string> {
		}

		static InputField focused;

		string m_Text = "";

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public Text textComponent { get; set; }
		public bool readOnly { get; set; }
		public int characterLimit { get; set; }

		// The text is shown on textComponent; a change raises onValueChanged.
		public string text {
			get { return m_Text; }
			set {
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) {
					v = v.Substring(0, characterLimit);
				}
				if (textComponent != null) {
					textComponent.text = v;
				}
				if (m_Text == v) {
					return;
				}
				m_Text = v;
				onValueChanged.Invoke(m_Text);
			}
		}

		public bool isFocused { get { return focused == this && isActiveAndEnabled; } }

		// How UIInput gives the focus to a field (null takes it away).
		internal static void Focus(InputField field) {
			focused = field;
		}

		protected override void Awake() {
			base.Awake();
			if (textComponent == null) {
				Transform child = transform.Find("Text");
				textComponent = child == null ? null : child.GetComponent<Text>();
			}
		}

		protected override void OnDisable() {
			if (focused == this) {
				focused = null;
			}
			base.OnDisable();
		}
	}
}
