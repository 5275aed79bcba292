/*
 * Slides a tooltip panel between two y positions and shows the one text child that matches a
 * hazard key. Start parks the panel at invisiblePositionY and maps each key to a text object under
 * GameUI/tooltip_bgr. showTip hides every text, then reveals the matching one and animates the
 * panel to visiblePositionY. hideTipAnimation animates the panel away, while hideTip moves it off
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tooltip : MonoBehaviour
{
	public float visiblePositionY;
	public float invisiblePositionY;

	private Dictionary<string, GameObject> textDict;

	void Start()
	{
		transform.position = new Vector3(transform.position.x, invisiblePositionY, transform.position.z);

		string basePath = "GameUI/tooltip_bgr/";
		
		// Keys such as asteroid, bees and bird equal the names Asteroid, Bees and Bird give their
		// objects. Each key must be unique, because Dictionary.Add throws on a duplicate.
		textDict = new Dictionary<string, GameObject>();
		textDict.Add("wind", GameObject.Find(basePath + "textWind"));
		textDict.Add("monkeys", GameObject.Find(basePath + "textMonkeys"));
		textDict.Add("bees", GameObject.Find(basePath + "textBees"));
		textDict.Add("gorilla", GameObject.Find(basePath + "textGorilla"));
		textDict.Add("helicopter", GameObject.Find(basePath + "textHelicopter"));
		textDict.Add("dove", GameObject.Find(basePath + "textRedBird"));
		textDict.Add("bird", GameObject.Find(basePath + "textHawk"));
		textDict.Add("helicopter2", GameObject.Find(basePath + "textMilitaryCopter"));
		textDict.Add("superman", GameObject.Find(basePath + "textSuperShaolin"));
		textDict.Add("zeus", GameObject.Find(basePath + "textZeus"));
		textDict.Add("heavyWind", GameObject.Find(basePath + "textStormWind"));
		textDict.Add("bird2", GameObject.Find(basePath + "textYellowBird"));
		textDict.Add("santa", GameObject.Find(basePath + "textSanta"));
		textDict.Add("textSnowman", GameObject.Find(basePath + "textSnowman"));
		textDict.Add("iceShard", GameObject.Find(basePath + "textIceShard "));
		textDict.Add("ufoTractor", GameObject.Find(basePath + "textUFOTractorBeam"));
		textDict.Add("ufoBeam", GameObject.Find(basePath + "textUFOLaser"));
		textDict.Add("asteroid", GameObject.Find(basePath + "textMeteor"));
		textDict.Add("satellite", GameObject.Find(basePath + "textSatellite"));
	}

	public void showTip(string tipName)
	{
		foreach (KeyValuePair<string, GameObject> entry in textDict)
		{
     		entry.Value.SetActive(false);
		}

		// An unknown key leaves every text hidden and the panel where it is.
		if (textDict.ContainsKey(tipName))
		{
			textDict[tipName].SetActive(true);
			gameObject.MoveTo(new Vector3(transform.position.x, visiblePositionY, transform.position.z), 1f, 0.25f);
		}
	}

	public void hideTipAnimation()
	{
		gameObject.MoveTo(new Vector3(transform.position.x, invisiblePositionY, transform.position.z), 1f, 0.5f);
	}

	public void hideTip()
	{
		transform.position = new Vector3(transform.position.x, invisiblePositionY, transform.position.z);
	}
}
