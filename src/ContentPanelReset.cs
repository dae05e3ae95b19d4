/*
 * On every enable, moves the panel to local y 144 and its clip centre y to -144, a fixed scroll
 * position.
 */
using UnityEngine;

public class ContentPanelReset : MonoBehaviour {

	void OnEnable()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, 144, transform.localPosition.z);
		gameObject.GetComponent<UIPanel>().clipRange = new Vector4(gameObject.GetComponent<UIPanel>().clipRange.x, -144, gameObject.GetComponent<UIPanel>().clipRange.z, gameObject.GetComponent<UIPanel>().clipRange.w);
	}

}
