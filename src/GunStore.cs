/*
 * Drives the gun shop screen. On the first opening it collects the main pedestrian's weapons with
 * their saved unlock state, and each time it is shown it fills the weapon cards and the cash
 * label. Buying checks the saved cash, deducts the price, and marks the slot unlocked in both the
 * save and the weapon. It then shows a success panel whose ray spins in Update, and closing that
 * panel can finish a purchase mission. Card i, weapon i and save slot i are matched by position,
 * so their orders must agree.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CRPC;

/// <summary>
/// handle the gun store
/// </summary>
public class GunStore : MonoBehaviour
{
    [Header("Buy Gun Screen")]
    [SerializeField]
    private Text m_CashText;
    [SerializeField]
    private WeaponUI[] m_WeaponUI;
    [SerializeField]
    private GameObject m_NotEnoughCash;
    [SerializeField]
    private AudioClip m_NotEnoughCashAudio;


    [Space]
    [Header("Gun Purchase Success")]
    [SerializeField]
    private Transform m_GunGodsRay;
    [SerializeField]
    private WeaponUI m_GunPurchaseUI;

    [Space]
    [Header("Cash Purchase Success")]
    [SerializeField]
    private Transform m_CashGodsRay;
    [SerializeField]
    private float m_GodsRaySpeed;

    
    /// <summary>
    /// Indexed in parallel with m_WeaponUI and the saved unlock list. SetWeapon only appends, so
    /// any weapon added after Awake sits after the main pedestrian's weapons.
    /// </summary>
    private List<GenericWeapon> m_WeaponList = new List<GenericWeapon>();

    public void SetWeapon(GenericWeapon weapon)
    {
        m_WeaponList.Add(weapon);
    }

    /// <summary>
    /// Runs on the first opening, before OnEnable: the main pedestrian's weapons in slot order,
    /// each unlocked as the save says.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < Pedestrian.MAIN_PEDESTRIAN.weaponList.Count; i++)
        {
            Pedestrian.MAIN_PEDESTRIAN.weaponList[i].isUnlocked = CRPC.ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[i] == 1;
            SetWeapon(Pedestrian.MAIN_PEDESTRIAN.weaponList[i]);
        }
    }

    private void OnEnable()
    {
        // Reads the saved balance on every opening rather than keeping a copy.
        m_CashText.text = "$ " + CRPC.ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash;
        SetGunUI();
    }

    private void SetGunUI()
    {
        // Loops over the cards, not the weapons, so m_WeaponList needs at least m_WeaponUI.Length
        // entries or the list indexer throws. Each card stores its own index, which OnBuyClick
        // later uses to find the weapon and save slot.
        for (int i = 0; i < m_WeaponUI.Length; i++)
        {
            m_WeaponUI[i].index = i;
            m_WeaponUI[i].gunName.text = m_WeaponList[i].gunName;
            m_WeaponUI[i].gunPrice.text = "$ " + m_WeaponList[i].price;
            m_WeaponUI[i].damageSlider.value = m_WeaponList[i].damage;
            m_WeaponUI[i].accuracySlider.value = m_WeaponList[i].accuracy;
            m_WeaponUI[i].isUnlocked = m_WeaponList[i].isUnlocked;
            // Only unlocked weapons are relabelled; a locked card keeps whatever buy text it
            // already had.
            if (m_WeaponUI[i].isUnlocked)
            {
                m_WeaponUI[i].buyText.text = "Equipped";
            }
        }
    }

    public void OnBuyClick(WeaponUI gunUI)
    {
        int index = gunUI.index;
        // Clicking a weapon that is already owned changes nothing.
        if (gunUI.isUnlocked)
        {
        }
        else if (CRPC.ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash >= m_WeaponList[index].price)
        {
            // The success panel copies the picture and stats from the clicked card, not from the
            // weapon.
            m_GunPurchaseUI.gunImage.sprite = gunUI.gunImage.sprite;
            m_GunPurchaseUI.gunImage.preserveAspect = true;
            m_GunPurchaseUI.damageSlider.value = gunUI.damageSlider.value;
            m_GunPurchaseUI.accuracySlider.value = gunUI.accuracySlider.value;
            m_GunPurchaseUI.gameObject.SetActive(true);
            // Equal cash is enough: 500 cash and a 500 price leave 0. Cash and the unlocked slot
            // are both written before SaveConfig, and then the in-memory card and weapon are
            // updated to match.
            CRPC.ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash -= m_WeaponList[index].price;
            CRPC.ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[index] = 1;
            CRPC.ConfigSaver.CONFIG_SAVER.SaveConfig();
            // A running purchase count kept in PlayerPrefs, apart from the config save. GetInt
            // returns 0 for a missing key, so the first purchase stores 1.
            PlayerPrefs.SetInt("WeaponUnlocked", PlayerPrefs.GetInt("WeaponUnlocked") + 1);
            gunUI.isUnlocked = true;
            m_WeaponList[index].isUnlocked = true;
            gunUI.buyText.text = "Equipped";
            m_CashText.text = "$ " + CRPC.ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash;
            SoundManager.Instance.PlayPopUpAudio();
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
            SoundManager.Instance.PlayOneShot(m_NotEnoughCashAudio);
        }
    }

    private void Update()
    {
        // The ray spins only while the success panel is active, with m_GodsRaySpeed scaling
        // degrees per second.
        if (m_GunPurchaseUI.gameObject.activeSelf)
        {
            m_GunGodsRay.Rotate(m_GunGodsRay.forward * m_GodsRaySpeed * Time.deltaTime);
        }
    }

    public void OnPurchaseSuccessClick()
    {
        // Completes the current mission only when it is a weapon-purchase mission. With no mission
        // active, the null check stops before the type is read.
        if (CRPC.MissionManager.MISSION_MANAGER.actualEnabledMission != null && CRPC.MissionManager.MISSION_MANAGER.actualEnabledMission.MissionType == MissionType.PurchaseWeapon)
        {
            CRPC.MissionManager.MISSION_MANAGER.FinishCurrentMission();
        }
    }
}
