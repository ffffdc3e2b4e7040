using UnityEngine;

public class ImportLinks : MonoBehaviour {

	public TextAsset links;
	// Line n is the dictionary entry of card n, NA where it has none.
	public static string[] fileLines2;

	// Use this for initialization
	void Start () {
		fileLines2 = links.text.Split ('\n');
	}
}
