using UnityEngine;

/// <summary>
/// Switches between the main menu's panels; the menu animations call it when they end.
/// </summary>
public class CubeScript : MonoBehaviour
{
    /// <summary>
    /// Set while a menu animation plays.
    /// </summary>
    public bool disable;

    [SerializeField]
    private GameObject mainMenu;
    [SerializeField]
    private GameObject levelSelect;
    [SerializeField]
    private GameObject settings;


    public void changeMenuMain()
    {
        ShowOnly(mainMenu);
    }

    public void changeMenuLevelSelect()
    {
        ShowOnly(levelSelect);
    }

    public void changeMenuSettings()
    {
        ShowOnly(settings);
    }

    public void closeGame()
    {
        Application.Quit();
    }

    private void ShowOnly(GameObject menu)
    {
        mainMenu.SetActive(menu == mainMenu);
        levelSelect.SetActive(menu == levelSelect);
        settings.SetActive(menu == settings);
    }
}
