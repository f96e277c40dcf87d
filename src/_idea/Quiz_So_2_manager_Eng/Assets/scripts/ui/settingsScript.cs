/*
 * Empty component. GameManager turns its game object on and off as the settings panel.
 */
using UnityEngine;

public class settingsScript : MonoBehaviour
{
    private void Start()
    {
    }

    void Update()
    {
        
    }
    
}
