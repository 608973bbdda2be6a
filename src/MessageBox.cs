/*
 * Runs a single popup: Awake stores the instance, hides it and makes both the close and background
 * buttons hide it. Show fills the texts and icon, then activates it. Both static methods do
 * nothing while no instance has woken.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
	private static MessageBox instance;

	public UILabel titleLabel;

	public UILabel clueLabel;

	public UILabel lockLabel;

	public Button closeBtn;

	public Button backgroundBtn;

	public UISprite icon;

	private void Awake()
	{
		instance = this;
		Hide();
		closeBtn.eClick += delegate(GameObject target)
		{
			Hide();
		};
		backgroundBtn.eClick += delegate(GameObject target)
		{
			Hide();
		};
	}

	public static void Hide()
	{
		if (instance != null)
		{
			instance.gameObject.SetActive(false);
		}
	}

	public static void Show(string iconName, string title, string desc, string lockDesc)
	{
		if (instance != null)
		{
			instance.titleLabel.text = title;
			instance.clueLabel.text = desc;
			instance.lockLabel.text = lockDesc;
			instance.icon.spriteName = iconName;
			// Sizes the icon to the sprite just set, after the name change.
			instance.icon.MakePixelPerfect();
			instance.gameObject.SetActive(true);
		}
	}
}
