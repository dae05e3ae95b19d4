/*
 * Its only method, Start, is empty, so it adds no behaviour.
 */
using UnityEngine;

public class Cloking : MonoBehaviour {

	void Start () {
	}
}
