/*
 * Shows a number or a text override in one label, and toggles its own GameObject for visibility.
 */
using UnityEngine;

public class CountWidget : MonoBehaviour, ICountWidget
{
	[SerializeField]
	private UILabel Label = null;

	private string _text;

	private int _value;

	public CountWidget() { }

	public int Value {get { return _value; } 
		set
		{
			_value = value;
			UpdateLabel();
		}
	}

	private void UpdateLabel()
	{
		// Text overrides the number. With Value 5 and Text null or empty, the label shows "5". Any
		// non-empty Text is shown instead, whatever Value holds.
		if (string.IsNullOrEmpty(_text))
		{
			Label.text = _value.ToString();
		}
		else
		{
			Label.text = _text;
		}
	}

	public string Text  
	{ 
		get
		{ 
			return _text; 
		} 
		set
		{
			_text = value;
			UpdateLabel();
		}
	}

	public bool Visible  
	{ 
		get
		{ 
			return gameObject.activeSelf; 
		} 
		set
		{ 
			gameObject.SetActive(value); 
		} 
	}
}
