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

	/// <summary>
	/// MessageBox.instance holds the last MessageBox that woke. The dialog starts hidden, and the
	/// close button and a click on the background both hide it.
	/// </summary>
	private void Awake()
	{
		MessageBox.instance = this;
		MessageBox.Hide();
		this.closeBtn.eClick += delegate(GameObject target)
		{
			MessageBox.Hide();
		};
		this.backgroundBtn.eClick += delegate(GameObject target)
		{
			MessageBox.Hide();
		};
	}

	public static void Hide()
	{
		bool flag = MessageBox.instance != null;
		if (flag)
		{
			MessageBox.instance.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Show does nothing until a MessageBox has woken. The icon is made pixel perfect because
	/// sprites differ in size.
	/// </summary>
	public static void Show(string iconName, string title, string desc, string lockDesc)
	{
		bool flag = MessageBox.instance == null;
		if (!flag)
		{
			MessageBox.instance.titleLabel.text = title;
			MessageBox.instance.clueLabel.text = desc;
			MessageBox.instance.lockLabel.text = lockDesc;
			MessageBox.instance.icon.spriteName = iconName;
			MessageBox.instance.icon.MakePixelPerfect();
			MessageBox.instance.gameObject.SetActive(true);
		}
	}
}
