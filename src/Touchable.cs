using UnityEngine;
using UnityEngine.UI; // Use this for a UI

/// <summary>
/// A Text subclass for the UI. Awake only defers to Text.
/// </summary>
public class Touchable : Text 
{
	protected override void Awake() 
	{
		base.Awake();
	}
}
