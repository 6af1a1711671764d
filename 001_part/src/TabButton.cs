/*
 * Switches between three character tabs named OmochiTab, PotechiTab and KanaTab. Each tab holds on
 * and off sprites and a content panel that is shown or hidden through its scale. On Start, a tab
 * selects the tab for the active character, then listens for clicks that select the clicked tab by
 * its GameObject name.
 */
using UniRx;
using UnityEngine.UI;
using UnityEngine;

public class TabButton : MonoBehaviour {
	public Sprite on;
	public Sprite off;
	public GameObject tab;

	void Start () 
	{
		Init();
		this.gameObject.GetComponent<Button>().OnClickAsObservable().Subscribe(_ =>
		{
			SetActive(this.gameObject.name);
			SoundController gameSe = GameObject.Find("objSE").GetComponent<SoundController>();
			if (gameSe != null)
			{
				gameSe.OtherEffect();
			}
		});
	}
	
	void Init ()
	{
		// An active character other than 1 to 3 selects no tab at start.
		switch (GameManager.GetActiveCharacter())
		{
			case 1:
			{
				SetActive("OmochiTab");	break;
			}
			case 2:
			{
				SetActive("PotechiTab");	break;
			}
			case 3:
			{
				SetActive("KanaTab");	break;
			}
		}
	}

	/// <summary>
	/// All three tabs are turned off before the named one is turned on, so exactly one stays
	/// visible. Each tab object must exist in the scene and carry a TabButton.
	/// </summary>
	void SetActive(string tabName)
	{
		GameObject.Find("PotechiTab").GetComponent<TabButton>().TurnOff();
		GameObject.Find("KanaTab").GetComponent<TabButton>().TurnOff();
		GameObject.Find("OmochiTab").GetComponent<TabButton>().TurnOff();
		GameObject.Find(tabName).GetComponent<TabButton>().TurnOn();


	}
	void TurnOn()
	{
		this.gameObject.GetComponent<Image>().sprite = on;
		tab.transform.localScale = new Vector3(1, 1, 1);
	}
	void TurnOff()
	{
		this.gameObject.GetComponent<Image>().sprite = off;
		tab.transform.localScale = new Vector3(0, 0, 0);
	}
}
