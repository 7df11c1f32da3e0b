/*
 * Draws an immediate-mode GUI rate-us dialog and is not a component. The constructor loads its
 * textures and skins from Resources and centres the dialog on the screen size at that moment. Show
 * and Hide toggle isShown, and an owning script must call OnGUI on each GUI pass. While shown,
 * OnGUI draws a full-screen backdrop, the dialog and two skinned buttons whose clicks raise the
 * two events.
 */
using UnityEngine;

public class RateUsDialog
{
	private GUISkin button_sure;
	private GUISkin button_notNow;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool isShown;
	
	public delegate void OnClickEvent();
	
	public event OnClickEvent RateUs_Button_Sure_OnClick;
	public event OnClickEvent RateUs_Button_Later_OnClick;
	
	private Rect rect;
	public RateUsDialog()
	{
		dialog = (Texture2D)Resources.Load( "Dialogs/Dialog_Rateus", typeof( Texture2D ) );
		bg_transparent = (Texture2D)Resources.Load( "bg_transparent", typeof( Texture2D ) );
		button_sure = (GUISkin)Resources.Load( "GUISkins/RateUs/Button_Sure", typeof( GUISkin ) );
		button_notNow = (GUISkin)Resources.Load( "GUISkins/RateUs/Button_NotNow", typeof( GUISkin ) );
		
		// The size is the dialog texture's size passed through Utils.getX and getY, and half of it
		// is subtracted from the screen centre: on 1280x720 with scaled size 600x400, the rect
		// starts at (340,160).
		rect = new Rect(Screen.width/2-Utils.getX(dialog.width)/2f, Screen.height/2-Utils.getY(dialog.height)/2f, Utils.getX(dialog.width), Utils.getY(dialog.height));
	}
	
	public void Show()
	{
		isShown = true;
	}
	
	public void Hide()
	{
		isShown = false;
	}
	
	public void OnGUI()
	{
		if(isShown)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
			
			GUI.DrawTexture(rect, dialog);
			
			// GUI.skin is global state, so it is set just before each button that uses it.
			GUI.skin = button_sure;
			// The button takes its size from the skin's active background texture, and the event
			// is invoked directly, so a handler must be subscribed before the dialog is shown.
			if(GUI.Button(new Rect(Utils.getX(210), Utils.getY(305), Utils.getX(button_sure.button.active.background.width),Utils.getY(button_sure.button.active.background.height)), string.Empty))
			{
				RateUs_Button_Sure_OnClick();
			}
			
			GUI.skin = button_notNow;
			if(GUI.Button(new Rect(Utils.getX(450), Utils.getY(305), Utils.getX(button_notNow.button.active.background.width),Utils.getY(button_notNow.button.active.background.height)), string.Empty))
			{
				RateUs_Button_Later_OnClick();
			}
		}
	}
}
