/*
 * Switches the title scene's panels by index into the Object array. Each button handler hides the
 * panel it leaves and shows the one it enters through Activation. Index 0 is the title and 1, 9
 * and 13 are the three choice lists. Index 2 appears together with every page chosen from those
 * lists, and those pages sit at 3–8, 10–12 and 14–16. GameStart leaves the menus by loading scene
 * 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainScript : MonoBehaviour
{
    [SerializeField]
    private GameObject[] Object;

    public void Activation(int i, bool o)
    {
        // An index past the end of Object throws IndexOutOfRangeException, and a null entry throws
        // when SetActive is called on it.
        Object[i].SetActive(o);
    }
    public void To_WeaponDescChoosePanel()
    {
        Activation(0, false);
        Activation(1, true);
    }
    public void To_AssasultRifle()
    {
        Activation(1, false);
        // Index 2 comes up with each chosen page and is hidden again only by From_Any_To_Title.
        Activation(2, true);
        Activation(3, true);
    }
    public void To_Sniper()
    {
        Activation(1, false);
        Activation(2, true);
        Activation(4, true);
    }
    public void To_Sprayer()
    {
        Activation(1, false);
        Activation(2, true);
        Activation(5, true);
    }
    public void To_Shotgun()
    {
        Activation(1, false);
        Activation(2, true);
        Activation(6, true);
    }
    public void To_Blaster()
    {
        Activation(1, false);
        Activation(2, true);
        Activation(7, true);
    }
    public void To_GravityBlaster()
    {
        Activation(1, false);
        Activation(2, true);
        Activation(8, true);
    }

    /// <summary>
    /// Hides every page reachable from the three lists, whichever one is open, then index 2, and
    /// shows the title. It leaves 1, 9 and 13 alone because their own handlers close them before
    /// any page opens.
    /// </summary>
    public void From_Any_To_Title()
    {
        Activation(3, false);
        Activation(4, false);
        Activation(5, false);
        Activation(6, false);
        Activation(7, false);
        Activation(8, false);
        Activation(10, false);
        Activation(11, false);
        Activation(12, false);
        Activation(14, false);
        Activation(15, false);
        Activation(16, false);
        Activation(2, false);
        Activation(0, true);
    }

    public void From_WeaponDescChoosePanel_To_Title()
    {
        Activation(1, false);
        Activation(0, true);
    }

    public void From_Title_To_ClassDescChoosePanel()
    {
        Activation(0, false);
        Activation(9, true);
    }
    public void To_Scout()
    {
        Activation(9, false);
        Activation(2, true);
        Activation(10, true);
    }
    public void To_Assasult()
    {
        Activation(9, false);
        Activation(2, true);
        Activation(11, true);
    }
    public void To_Tank()
    {
        Activation(9, false);
        Activation(2, true);
        Activation(12, true);
    }

    public void From_ClassDescChoosePanel_To_Title()
    {
        Activation(9, false);
        Activation(0, true);
    }

    public void From_Title_To_SubWeaponDescChoosePanel()
    {
        Activation(0, false);
        Activation(13, true);
    }
    public void To_SubAssasultRifle()
    {
        Activation(13, false);
        Activation(2, true);
        Activation(14, true);
    }
    public void To_FlameThrower()
    {
        Activation(13, false);
        Activation(2, true);
        Activation(15, true);
    }
    public void To_SubMiniguns()
    {
        Activation(13, false);
        Activation(2, true);
        Activation(16, true);
    }

    public void From_SubWeaponDescChoosePanel_To_Title()
    {
        Activation(13, false);
        Activation(0, true);
    }

    public void GameStart()
    {
        // Loads by build index. Scene 1 is also the one GameMaster.Retry reloads.
        SceneManager.LoadScene(1);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
