// Stand-in only (not engine API): how the start clicks and types into the UI, in place of the touches the
// engine's event system would turn into these calls.
namespace UnityEngine.UI {
	public static class UIInput {
		// A click on the object goes, as in the engine, to the nearest control on it or above it: a Button's
		// onClick, a Toggle flips, an InputField takes the focus. A control that is not interactable ignores
		// it; any click takes the focus from the field that had it. Returns whether a control took the click.
		public static bool Click(GameObject target) {
			InputField.Focus(null);
			Selectable selectable = null;
			for (Transform t = target.transform; t != null && selectable == null; t = t.parent) {
				foreach (Selectable s in t.GetComponents<Selectable>()) {
					if (s is Button || s is Toggle || s is InputField) {
						selectable = s;
						break;
					}
				}
			}
			if (selectable == null || !selectable.IsActive() || !selectable.interactable) {
				return false;
			}
			// As the event system does, an exception in a handler is logged and the player goes on.
			try {
				if (selectable is Button) {
					((Button)selectable).onClick.Invoke();
				} else if (selectable is Toggle) {
					((Toggle)selectable).isOn = !((Toggle)selectable).isOn;
				} else {
					InputField.Focus((InputField)selectable);
				}
			} catch (System.Exception e) {
				Debug.LogException(e);
			}
			return true;
		}

		// Typing into the object's InputField: it takes the focus and the text (onValueChanged), then the edit
		// ends (onEndEdit) and the field keeps the focus. A read-only field keeps its text.
		// Returns whether the object has an InputField that took it.
		public static bool Type(GameObject target, string text) {
			InputField[] fields = target.GetComponents<InputField>();
			InputField field = fields.Length == 0 ? null : fields[0];
			if (field == null || !field.IsActive() || !field.interactable) {
				return false;
			}
			try {
				InputField.Focus(field);
				if (!field.readOnly) {
					field.text = text;
				}
				field.onEndEdit.Invoke(field.text);
			} catch (System.Exception e) {
				Debug.LogException(e);
			}
			return true;
		}
	}
}
