// Stand-in for Unity's uGUI (UnityEngine.UI: Graphic, Text, Image, Selectable, Button, Toggle, InputField,
// GraphicRaycaster): nothing is drawn and no input is raised; the members hold state only.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		Sprite m_OverrideSprite;

		// As in Unity, reads back the sprite when no override is set.
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
			set { m_OverrideSprite = value; }
		}

		public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		public bool IsInteractable()
		{
			return interactable;
		}
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		bool m_IsOn;

		// What the scene wires to the toggle's On Value Changed event: called whenever isOn changes,
		// also when code sets it, as in Unity.
		public System.Action<bool> onValueChanged;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (onValueChanged != null)
					onValueChanged(value);
			}
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class GraphicRaycaster : MonoBehaviour
	{
	}
}
