using System;
using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Mission that unlocks one random weapon that is still locked, saves it and finishes in the
    /// same frame.
    /// </summary>
    public class GenericBuyWeapon : GenericMission
    {
        public bool m_UnlockRandomWeapon;
        //m_LockedWeaponList contains the index of all weapons that are still locked
        List<int> m_LockedWeaponList = new List<int> ();

        protected override void DoWorkingThings()
        {

            base.DoWorkingThings();

            // A dead player has already failed the mission in the base check: nothing is unlocked.
            if (!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
            {
                return;
            }

            if (m_UnlockRandomWeapon)
            {
                // Only the first 7 weapon slots are looked at; a value of 0 in
                // listOfUnlockedWeapons means locked.
                m_LockedWeaponList.Clear();
                for (int i = 0; i < 7; i++)
                {
                    //means weapon is still locked
                    if (ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[i] == 0)
                        m_LockedWeaponList.Add(i);

                }

                // With every weapon already unlocked there is nothing to pick; the mission finishes
                // with its own summary.
                if (m_LockedWeaponList.Count == 0)
                {
                    Finish();
                    return;
                }

                // Range with ints excludes the top value, so the pick stays inside the list. The
                // pick is then turned back into the real weapon slot.
                int randomIndex = UnityEngine.Random.Range(0, m_LockedWeaponList.Count);

                randomIndex = m_LockedWeaponList[randomIndex];

                ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[randomIndex] = 1;
                // The unlock is saved before Finish, so it is kept even if the payout never runs.
                ConfigSaver.CONFIG_SAVER.SaveConfig();

                string weaponName = Pedestrian.MAIN_PEDESTRIAN.weaponList[randomIndex].gunName;

                // This replaces the summary built from summaryTextList, so the completion screen
                // names the weapon.
                m_SummaryText = "You have unlocked " + weaponName;

                Finish();
            }
        }



    }
}
