/*
 * Turns the weapon names chosen on GameMain into prefabs and keeps a spawned copy of the current
 * weapon parented to this object. Start resolves the names first and then spawns the main weapon.
 * Each of the sub, arm and bonus methods spawns its own slot and destroys the copy of the slot
 * before it. Calling them in the order main, sub, arm, bonus, main therefore steps through all
 * four slots.
 */
using UnityEngine;

public class HaveWeapon : MonoBehaviour {
    public GameObject AK47;
    public GameObject M4A1;
    public GameObject L96;
    public GameObject UMP;
    public GameObject M249;
    public GameObject Glock;
    public GameObject ColtPython;
    public GameObject DesertEagle;
    public GameObject Nife;
    public GameObject CombatKnife;
    public GameObject Granede;
    GameObject MainWeapon;
    GameObject SubWeapon;
    GameObject ArmWeapon;
    GameObject BonusWeapon;
    GameObject CloneMainWeapon;
    GameObject CloneSubWeapon;
    GameObject CloneArmWeapon;
    GameObject CloneBonusWeapon;
    public GameObject GameMain;
    GameMain GameMainScript;
    
    // Use this for initialization
    void Start () {
        GameMainScript = GameMain.GetComponent<GameMain>();
        SelectWeapon();
        SetMainWeapon();
    }

    /// <summary>
    /// A name that matches no branch leaves that slot's prefab unchanged, which is null until some
    /// call matches it.
    /// </summary>
    public void SelectWeapon () {
        if(GameMainScript.TypeMainWeapon == "AK47"){
            MainWeapon = AK47;
        }else if(GameMainScript.TypeMainWeapon == "M4A1"){
            MainWeapon = M4A1;
        }else if(GameMainScript.TypeMainWeapon == "L96"){
            MainWeapon = L96;
        }else if(GameMainScript.TypeMainWeapon == "UMP"){
            MainWeapon = UMP;
        }else if(GameMainScript.TypeMainWeapon == "M249"){
            MainWeapon = M249;
        }

        if(GameMainScript.TypeSubWeapon == "Glock"){
            SubWeapon = Glock;
        }else if(GameMainScript.TypeSubWeapon == "ColtPython"){
            SubWeapon = ColtPython;
        }else if(GameMainScript.TypeSubWeapon == "DesertEagle"){
            SubWeapon = DesertEagle;
        }

        if(GameMainScript.TypeArmWeapon == "Nife"){
            ArmWeapon = Nife;
        }else if(GameMainScript.TypeArmWeapon == "CombatKnife"){
            ArmWeapon = CombatKnife;
        }

        // The string "Granade" is matched against the field Granede; any other value leaves
        // BonusWeapon unset.
        if(GameMainScript.TypeBonusWeapon == "Granade"){
            BonusWeapon = Granede;
        }
    }

    public void SetMainWeapon () {
        // Removes only the first live copy found in main, sub, arm order, falling back to the
        // bonus copy. A destroyed Unity object tests false, so a copy already removed is skipped.
        if (CloneMainWeapon){
            Destroy (CloneMainWeapon);
        }else if (CloneSubWeapon){
            Destroy (CloneSubWeapon);
        }else if (CloneArmWeapon){
            Destroy (CloneArmWeapon);
        }else{
             Destroy (CloneBonusWeapon);
        }
        CloneMainWeapon = Instantiate(MainWeapon);
        // Passing false keeps the prefab's local position and rotation, so the weapon sits at its
        // designed offset relative to this object.
        CloneMainWeapon.transform.SetParent(transform, false);
    }

    public void SetSubWeapon () {
        CloneSubWeapon = Instantiate(SubWeapon);
        CloneSubWeapon.transform.SetParent(transform, false);
        Destroy (CloneMainWeapon);
    }

    public void SetArmWeapon () {
        CloneArmWeapon = Instantiate(ArmWeapon);
        CloneArmWeapon.transform.SetParent(transform, false);
        Destroy(CloneSubWeapon);
    }

    public void SetBonusWeapon () {
        CloneBonusWeapon = Instantiate(BonusWeapon);
        CloneBonusWeapon.transform.SetParent(transform, false);
        Destroy(CloneArmWeapon);
    }
}
