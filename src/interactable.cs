/*
 * Handles teleporting. Entering a Teleport-tagged trigger shows the prompt and sets tp, and
 * leaving it hides the prompt and clears tp. While tp is set, pressing E loads menuname when
 * Coin.coin equals exactly 5, and otherwise shows the alert.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class interactable : MonoBehaviour
{

public string menuname;


public GameObject interactText;
public GameObject alertText;

public bool tp;

private void OnTriggerEnter(Collider other) {
   
    if(other.transform.tag == "Teleport"){
        interactText.SetActive(true);
        tp = true;
    }
}

private void Update() {
    if(tp && Input.GetKeyDown(KeyCode.E))
    {
        Debug.Log("WWWW");
        if(Coin.coin == 5)
        {
               SceneManager.LoadScene(menuname);
        }
        else
        {
            alertText.SetActive(true);
        }

     
    }
}

private void OnTriggerExit(Collider other) {
    if(other.transform.tag == "Teleport"){
        interactText.SetActive(false);
        tp = false;
    }
}
}
