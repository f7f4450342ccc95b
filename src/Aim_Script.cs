/*
 * Turns this object each frame to face the mouse in world space and keeps a jittered copy of that
 * angle for shooters to read. Two methods enable the weapon and sub-weapon chosen by indices saved
 * in PlayerPrefs.
 */
using UnityEngine;

public class Aim_Script : MonoBehaviour {
    public Vector2 difference;
    private float rotZ;
    private float ranRotZ;
    [SerializeField]
    private float offSet;
    [SerializeField] private GameObject[] weapons;
    [SerializeField] private GameObject[] subWeapons;

    private void Update() {
        difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        difference.Normalize();
        rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
        // Example: rotZ 30 with offSet 5 gives ranRotZ somewhere between 25 and 35, drawn again
        // every frame.
        ranRotZ = rotZ + UnityEngine.Random.Range(-(offSet), offSet);
    }
    
    public Vector2 GetDirection () {
        return new Vector2 (Mathf.Cos (ranRotZ * Mathf.Deg2Rad), Mathf.Sin (ranRotZ * Mathf.Deg2Rad));
    }

    public float GetRanRotZ() {
        return ranRotZ;
    }

    public void GetWeapon() {
        weapons[PlayerPrefs.GetInt("Weapon")].SetActive(true);
    }

    public void GetSubWeapon() {
        subWeapons[PlayerPrefs.GetInt("SubWeapon")].SetActive(true);
    }
}
