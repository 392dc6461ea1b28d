/*
 * Extension helpers called as methods on colors, game objects, transforms and buttons. They cover
 * hex color parsing, switching an object and its whole subtree on or off, reading or replacing one
 * axis of a world position, whitening button tints and hooking buttons to analytics events.
 */
using UnityEngine;
using System;
using FenriVo;

public static class Tools
{
	public static void HexToColor(this ref Color c,string hex)
	{
		// Only the first six hex digits after the '#' is removed are read, and alpha is always 1:
		// "#FF8000" gives 255, 128, 0, that is (1, 0.502, 0). A string with fewer than six digits
		// throws from Substring.
		hex = hex.Replace("#",string.Empty);
		int r = int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
		int g = int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
		int b = int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
		c = new Color(r / 255f, g / 255f, b / 255f, 1);
	}
	 	
	/// <summary>
	/// The recursion reaches every descendant, so each one's own active flag is set and not only
	/// the root's.
	/// </summary>
	public static void  SetActiveWithChildren (this GameObject obj, bool state)
	{
		if( state){
			// активируем сам объект
			obj.SetActive( true);
			if( obj.transform.childCount > 0){
				// если есть дочерние объекты, вызываем рекурсию
				foreach( Transform child in obj.transform){
					SetActiveWithChildren( child.gameObject, true);
					}
				}
		}else{
			obj.SetActive( false);
			if( obj.transform.childCount > 0){
				foreach( Transform child in obj.transform){
					SetActiveWithChildren( child.gameObject, false);
				}
			}
		}
	}

	public static void SetPositionX (this Transform t, float newX)
	{
		// position is a struct property, so the whole vector is rebuilt and assigned back.
		t.position = new Vector3 (newX, t.position.y, t.position.z);
	}

	public static void SetPositionY (this Transform t, float newY)
	{
		t.position = new Vector3 (t.position.x, newY, t.position.z);
	}

	public static void SetPositionZ (this Transform t, float newZ)
	{
		t.position = new Vector3 (t.position.x, t.position.y, newZ);
	}
	
	public static float GetPositionX (this Transform t)
	{
		return t.position.x;
	}
	
	public static float GetPositionY (this Transform t)
	{
		return t.position.y;
	}

	public static float GetPositionZ (this Transform t)
	{
		return t.position.z;
	}

	public static void ResetColorParametrs (this UIButton b) 
	{
		b.defaultColor = Color.white;
		b.hover = Color.white;
		b.pressed = Color.white;
		b.disabledColor = Color.white;
	}

  public static void AMAnaliticsListenOnClickEvent(this UIButton b, string name)
  {
    // Each call adds another listener, so calling it twice sends the event twice per click.
    EventDelegate.Add (b.onClick, delegate() {
      FenriVo.EventManager.ButtonClick(name);
    });
  }

    public static void AMAnaliticsListenInAppEnterEvent(this UIButton b)
  {      
      // This sends the shop-click event at once and adds no click listener.
      FenriVo.EventManager.InappShopButtonClick();     
  }
}
