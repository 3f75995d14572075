using UnityEngine;

/// <summary>
/// Page derived from CSpecialPageBase with no behaviour of its own.
/// </summary>
public class CBoxPage : CSpecialPageBase {

	// Use this for initialization
	void Start () {
		
	}
}
