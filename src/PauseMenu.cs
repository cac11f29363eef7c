using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject menu;

    /// <summary>
    /// Opens the menu and stops the game's time, or closes it and lets time run again.
    /// </summary>
    public void OnPause()
    {
        bool open = !menu.activeSelf;
        menu.SetActive(open);
        Time.timeScale = open ? 0f : 1f;
        Cursor.lockState = open ? CursorLockMode.None : CursorLockMode.Locked;
    }
}
