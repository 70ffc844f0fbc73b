/*
 * Each click on this object's Button calls Pause on the GM object's GM component.
 */
using UnityEngine;
using UnityEngine.UI;




public class ClickListenerInit : MonoBehaviour {
	public Button home;
    void Awake()
    {
        GM gref = GameObject.Find("GM").GetComponent<GM>();
        home = gameObject.GetComponent<Button>();
        home.onClick.AddListener(() => { gref.Pause(); });
    }
}
