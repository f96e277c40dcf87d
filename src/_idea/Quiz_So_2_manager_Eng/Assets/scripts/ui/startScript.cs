/*
 * Holds serialized references to the start, settings and exit buttons. GameManager toggles its
 * game object as the start panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class startScript : MonoBehaviour

{
    [SerializeField] private Button startButton;
    [SerializeField] private Button settingsButton;
    [SerializeField] private Button exitButton;

    private void Start()
    {
    }
}
