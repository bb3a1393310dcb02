/*
 * Drives a sprite button's look from two flags, selected and disabled, by swapping the
 * SpriteRenderer sprite on mouse press, release and exit. Start fills in missing sprites and marks
 * which optional states exist. The click handler and the public setters change a flag only when
 * its state exists, then redraw through ToggleSelectedState or ToggleDisabledState. A click sound
 * plays on press when the saved gameSound preference is 1.
 */
using UnityEngine;

[RequireComponent (typeof (SpriteRenderer))]
public class ButtonControlState : MonoBehaviour {

	public AudioClip clickSound;
	public Sprite defaultButton;
	public Sprite defaultButtonPressed;
	public Sprite selectedButton;
	public Sprite selectedButtonPressed;
	public Sprite disabledDefaultButton;
	public Sprite disabledSelectedButton;
	public bool selectedStateAvailable;
	public bool disabledStateAvailable;
	public bool isSelected;
	public bool isDisabled;
	
	private SpriteRenderer thisSpriteRenderer;
	
	void Awake ()
	{
		thisSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	void Start () 
	{
		// Replaces any clip set in the inspector with the Click1 resource.
		clickSound = Resources.Load("sounds/Click1") as AudioClip;

		// A state counts as available only when its base sprite is set; a missing pressed or
		// disabled-selected sprite falls back to that base sprite.
		if(selectedButton != null)
		{
			if(selectedButtonPressed == null)
			{
				selectedButtonPressed = selectedButton;
			}
			selectedStateAvailable = true;
		}
		if(disabledDefaultButton != null)
		{
			if(disabledSelectedButton == null)
			{
				disabledSelectedButton = disabledDefaultButton;
			}
			disabledStateAvailable = true;
		}

		// If neither flag applies, the renderer keeps the sprite it already has.
		if(disabledStateAvailable && isDisabled)
		{
			thisSpriteRenderer.sprite = disabledDefaultButton;
		}
		else if(selectedStateAvailable && isSelected)
		{
			thisSpriteRenderer.sprite = selectedButton;
		}
	}
	
	void ClickSound ()
	{
		if (PlayerPrefs.GetInt("gameSound") == 1)
		{
			AudioSource buttonAudioSource;
			buttonAudioSource = gameObject.AddComponent<AudioSource>();
			buttonAudioSource.clip = clickSound;
			buttonAudioSource.Play ();
		}
	}
	
	void OnMouseDown () 
	{
		// The sound plays even while the button is disabled.
		ClickSound();
		if(!isDisabled)
		{
			if(isSelected)
			{
				thisSpriteRenderer.sprite = selectedButtonPressed;
			}
			else
			{
				thisSpriteRenderer.sprite = defaultButtonPressed;
			}
		}
	}
	
	void OnMouseExit ()
	{
		if(!isDisabled)
		{
			ToggleSelectedState();
		}
	}

	void OnMouseUpAsButton () 
	{
		if(!isDisabled)
		{
			if(selectedStateAvailable)
			{
				// Without a selected sprite the flag stays as it is, so the button just returns to
				// its current resting sprite.
				isSelected = !isSelected;
			}
			ToggleSelectedState();
		}
	}
	
	/// <summary>
	/// Despite its name it flips nothing: it redraws the resting sprite from isSelected.
	/// </summary>
	void ToggleSelectedState ()
	{
		if(isSelected)
		{
			thisSpriteRenderer.sprite = selectedButton;
		}
		else
		{
			thisSpriteRenderer.sprite = defaultButton;
		}
	}
	
	void ToggleDisabledState ()
	{
		if(isDisabled)
		{
			if(selectedStateAvailable && isSelected)
			{
				thisSpriteRenderer.sprite = disabledSelectedButton;
			}
			else
			{
				thisSpriteRenderer.sprite = disabledDefaultButton;
			}
		}
		else
		{
			ToggleSelectedState();
		}
	}
	
	public void SetSelectedStatus(bool selectedState)
	{
		if(selectedStateAvailable)
		{
			isSelected = selectedState;
			ToggleSelectedState();
		}
	}
	
	public bool GetSelectedStatus()
	{
		return isSelected;
	}
	
	public void SetDisabled(bool disableState)
	{
		if(disabledStateAvailable)
		{
			isDisabled = disableState;
			ToggleDisabledState();
		}
	}
	
	public bool GetDisableStatus()
	{
		return isDisabled;
	}
}
